// Stand-in for Unity's art assets (Sprite, Texture2D, Material, Shader, Font, AudioClip, Mesh): blank
// placeholders that keep their values; nothing is drawn or played.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 size { get { return new Vector2(width, height); } }
	}

	[Serializable]
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Texture : Object
	{
		public int width { get; set; } = 1;
		public int height { get; set; } = 1;
	}
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 100f, 100f);
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f)); } }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, object> m_Values = new System.Collections.Generic.Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; name = shader?.name; }
		public Material(Material source) { shader = source.shader; name = source.name; m_Values = new System.Collections.Generic.Dictionary<string, object>(source.m_Values); }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { m_Values[name] = value; }
		public Color GetColor(string name) { return m_Values.TryGetValue(name, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string name, float value) { m_Values[name] = value; }
		public float GetFloat(string name) { return m_Values.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void SetTextureOffset(string name, Vector2 value) { m_Values[name + "_ST"] = value; }
	}

	public sealed class Font : Object
	{
		public Material material { get; set; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
	}
}
