// Stand-in for the Unity engine (UnityEngine): cameras, renderers, meshes, colliders, particles, audio sources and
// canvas groups as plain components holding their values; nothing is rendered, simulated or played.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;

        // Screen point (pixels, z = distance in front of the camera) to world, through a perspective projection.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
            return transform.TransformPoint(new Vector3(nx * halfHeight * aspect, ny * halfHeight, position.z));
        }

        // World to screen point (pixels, z = distance in front of the camera): the inverse of ScreenToWorldPoint.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float halfHeight = local.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((local.x / (halfHeight * aspect) + 1f) * 0.5f * Screen.width,
                (local.y / halfHeight + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public class Renderer : Component
    {
        Material[] _materials = { new Material() };

        public bool enabled { get; set; } = true;

        public Material material
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set => _materials = new[] { value };
        }

        /// <summary>
        /// Reads and writes the same slot as material, unlike Unity, where reading material gives
        /// the renderer its own copy and sharedMaterial stays the asset used by other renderers.
        /// </summary>
        public Material sharedMaterial
        {
            get => material;
            set => material = value;
        }

        public Material[] materials
        {
            get => (Material[])_materials.Clone();
            set => _materials = (Material[])value.Clone();
        }

        public Material[] sharedMaterials
        {
            get => materials;
            set => materials = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        Mesh _mesh;

        public Mesh mesh
        {
            get => _mesh ??= new Mesh();
            set => _mesh = value;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // No physics engine: the collider is the unit box of its transform (position, rotation, scale), and the ray
        // is tested against that box within maxDistance.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
            float near = 0f, far = maxDistance;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Mathf.Abs(ds[axis]) < 1e-6f)
                {
                    if (os[axis] < -0.5f || os[axis] > 0.5f) return false;
                    continue;
                }
                float t1 = (-0.5f - os[axis]) / ds[axis], t2 = (0.5f - os[axis]) / ds[axis];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return false;
            }
            hitInfo.distance = near;
            hitInfo.point = ray.origin + ray.direction * near;
            hitInfo.collider = this;
            return true;
        }
    }

    public class MeshCollider : Collider
    {
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float duration => 0f;
        public int particleCount => 0;

        public void Play() => isPlaying = true;

        /// <summary>
        /// Empty in this stub, unlike Unity, which advances the particles by t seconds and restarts
        /// them first when restart is set.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
        }
    }

    public sealed class AudioSource : Behaviour
    {
    }

    public sealed class Projector : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
