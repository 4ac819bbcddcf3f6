// Stand-in for the engine's renderer, animator, audio, camera and gizmo types: blank placeholders that
// keep their state (nothing is drawn or heard; audio prints what it plays).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] private string state;

        public void Play(string stateName) => state = stateName;

        /// <summary>The clip named like the current state, if the controller holds one.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c != null && c.name == state);
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip } };
        }
    }

    public static class AudioListener
    {
        /// <summary>While set, nothing is heard (or printed).</summary>
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public void Play() => Heard(clip);
        /// <summary>A sound is only printed as it starts, so there is nothing to stop.</summary>
        public void Stop() { }
        public void PlayOneShot(AudioClip oneShot) => Heard(oneShot);

        /// <summary>A muted source plays silently, so nothing is printed.</summary>
        private void Heard(AudioClip c)
        {
            if (!mute && !AudioListener.pause && c != null) Console.Out.WriteLine("[audio] " + c.name);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>Screen pixels (origin bottom left) to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 local = new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public struct GizmoShape
    {
        public string kind;
        public Vector3 from, to;
        public float radius;
        public Color color;
    }

    /// <summary>Keeps what OnDrawGizmos drew in the current frame, in world space, in Drawn.</summary>
    public static class Gizmos
    {
        public static readonly List<GizmoShape> Drawn = new List<GizmoShape>();
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;

        internal static void Begin()
        {
            Drawn.Clear();
            matrix = Matrix4x4.identity;
            color = Color.white;
        }

        public static void DrawLine(Vector3 from, Vector3 to) => Drawn.Add(new GizmoShape { kind = "line", from = matrix.MultiplyPoint(from), to = matrix.MultiplyPoint(to), color = color });

        public static void DrawSphere(Vector3 center, float radius)
        {
            Vector3 c = matrix.MultiplyPoint(center);
            Drawn.Add(new GizmoShape { kind = "sphere", from = c, to = c, radius = radius * matrix.MultiplyVector(Vector3.right).magnitude, color = color });
        }
    }
}
