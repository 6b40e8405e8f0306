// Stands in for Unity's engine rendering parts: Camera, Animator, Light, Renderer, Material, ParticleSystem.
namespace UnityEngine
{
	/// <summary>
	/// Rendering components here only hold settings. The camera maps points by an offset from its
	/// position and the screen centre, with no rotation or projection. Animator.Play only records
	/// the requested state. Renderer.material returns the same instance as sharedMaterial, where
	/// Unity hands out a per-renderer copy.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
		public bool orthographic;
		public int cullingMask = -1;
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(p.x + c.x - Screen.width / 2f, p.y + c.y - Screen.height / 2f, p.z + c.z);
		}
		static Camera sMain;
		static int sMainFrame = -1;
		public static Camera main
		{
			get
			{
				if (sMainFrame == Time.frameCount && sMain != null && sMain.enabled && sMain.CompareTag("MainCamera") && sMain.gameObject.activeInHierarchy) return sMain;
				sMain = null;
				foreach (var go in EngineHost.AllObjects(false))
					if (go.tag == "MainCamera")
					{
						var cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled) { sMain = cam; break; }
					}
				sMainFrame = Time.frameCount;
				return sMain;
			}
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string CurrentState { get; private set; }
		public int CurrentLayer { get; private set; }
		public float CurrentNormalizedTime { get; private set; }
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			CurrentState = stateName; CurrentLayer = layer; CurrentNormalizedTime = normalizedTime;
		}
	}

	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Light : Behaviour
	{
		public LightShadows shadows;
		public float intensity = 1, range = 10;
		public Color color = Color.white;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		internal Material() { name = "Default-Material"; }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		Material[] mMaterials = { new Material() };
		public bool enabled { get; set; } = true;
		public Material[] materials { get => mMaterials; set => mMaterials = value ?? new Material[0]; }
		public Material material
		{
			get => mMaterials.Length > 0 ? mMaterials[0] : null;
			set { if (mMaterials.Length > 0) mMaterials[0] = value; else mMaterials = new[] { value }; }
		}
		public Material[] sharedMaterials { get => materials; set => materials = value; }
		public Material sharedMaterial { get => material; set => material = value; }
		internal override void OnCloned() { mMaterials = System.Array.ConvertAll(mMaterials, m => m == null ? null : new Material(m)); }
	}
	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		bool mPlaying;
		public bool isPlaying => mPlaying;
		/// <summary>
		/// Unlike Unity, whose Play() starts child systems too, this starts only this one.
		/// </summary>
		public void Play() { mPlaying = true; }
		public void Play(bool withChildren) { foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.mPlaying = true; }
		public void Stop() { mPlaying = false; }
		public void Stop(bool withChildren) { foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.mPlaying = false; }
		public void Pause() { mPlaying = false; }
		public void Clear() { }
	}
}
