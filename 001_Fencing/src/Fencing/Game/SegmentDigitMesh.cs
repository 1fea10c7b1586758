using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// One digit of the arena's segment scoreboard. The mesh holds the digit several times (one
    /// copy per face of the board); SetValue sets the digit one copy shows, SetEnabled shows or
    /// hides the whole mesh.
    /// </summary>
    public class SegmentDigitMesh
    {
        private readonly MeshFilter _meshFilter;
        private readonly int[] _values;

        public SegmentDigitMesh(MeshFilter meshFilter, int duplicates)
        {
            _meshFilter = meshFilter;
            _values = new int[Mathf.Max(duplicates, 1)];
        }

        public void SetValue(int digit, int copy)
        {
            _values[copy] = digit % 10;
        }

        public void SetEnabled(bool isEnabled)
        {
            var meshRenderer = _meshFilter.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                meshRenderer.enabled = isEnabled;
            }
        }
    }
}
