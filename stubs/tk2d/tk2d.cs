// Stand-in for 2D Toolkit (tk2d): the camera component and the sprite collection type the scripts name.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
