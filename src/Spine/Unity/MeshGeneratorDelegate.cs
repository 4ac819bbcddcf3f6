/*
 * Callback gets the buffers struct by value, but its arrays still reference the originals.
 */
using UnityEngine;

namespace Spine.Unity {
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);
}
