// Plain stand-in of the Unity engine, which cannot run here: nothing is drawn; components keep what
// Bacon sets on them, with only the members that Bacon calls.
namespace UnityEngine {
	public class Renderer : Component {
		/// <summary>
		/// This renderer's own material.
		/// </summary>
		public Material material { get; internal set; } = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
	}

	public class Material {
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);

		internal Material Copy() {
			return (Material)MemberwiseClone();
		}
	}

	public enum TextAnchor {
		UpperLeft,
		MiddleCenter,
	}

	public class TextMesh : Component {
		public string text { get; set; }
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1;
		public TextAnchor anchor { get; set; }
	}

	public class Texture : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class BoxCollider : Component {
	}

	/// <summary>
	/// An orthographic camera looking along +z.
	/// </summary>
	public class Camera : Component {
		public float orthographicSize { get; set; } = 5;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		public Ray ScreenPointToRay(Vector3 position) {
			float vx = (position.x / Screen.width - rect.x) / rect.width;
			float vy = (position.y / Screen.height - rect.y) / rect.height;
			float aspect = rect.width * Screen.width / (rect.height * Screen.height);
			Vector3 origin = transform.position;
			origin.x += (2 * vx - 1) * orthographicSize * aspect;
			origin.y += (2 * vy - 1) * orthographicSize;
			return new Ray { origin = origin };
		}
	}

	/// <summary>
	/// A ray along +z from origin.
	/// </summary>
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform { get; internal set; }
	}

	public static class Physics {
		/// <summary>
		/// Hits the nearest live object with a BoxCollider on a layer in layerMask whose box (world
		/// position, world scale) holds the ray's x and y, in front of its origin within
		/// maxDistance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			float nearest = maxDistance;
			foreach (var go in GameObject.scene) {
				if ((layerMask & (1 << go.layer)) == 0 || !go.GetComponent(typeof(BoxCollider))) continue;
				Vector3 position = go.transform.position, scale = go.transform.lossyScale;
				float distance = position.z - ray.origin.z;
				if (distance < 0 || distance > nearest
					|| System.Math.Abs(ray.origin.x - position.x) * 2 > System.Math.Abs(scale.x)
					|| System.Math.Abs(ray.origin.y - position.y) * 2 > System.Math.Abs(scale.y)) continue;
				if (hitInfo.transform is null || distance < nearest) {
					nearest = distance;
					hitInfo.transform = go.transform;
				}
			}
			return !(hitInfo.transform is null);
		}
	}
}
