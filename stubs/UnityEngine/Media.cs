// Stand-in for the Unity engine's art, sound, effect and camera components. There is no renderer
// or sound device: art is a blank placeholder, a clip or effect plays for a fixed length.
namespace UnityEngine
{
	/// <summary>
	/// A blank image placeholder.
	/// </summary>
	public class Texture2D : Object
	{
	}

	/// <summary>
	/// A blank sound placeholder.
	/// </summary>
	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays a clip; there is no sound device.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void PlayOneShot(AudioClip shot)
		{
			Debug.Log("sound " + (shot == null ? "none" : shot.name));
		}
	}

	/// <summary>
	/// Something that plays for a fixed length from Play.
	/// </summary>
	public class Playing : Behaviour
	{
		public const float length = 1f;
		private float endTime = -1;

		public bool isPlaying
		{
			get { return Time.time < endTime; }
		}

		public void Play()
		{
			endTime = Time.time + length;
		}

		public void Stop()
		{
			endTime = -1;
		}
	}

	/// <summary>
	/// A particle effect.
	/// </summary>
	public class ParticleSystem : Playing
	{
	}

	/// <summary>
	/// Plays animation clips by name; each clip lasts the fixed length.
	/// </summary>
	public class Animation : Playing
	{
		public string clip;

		public void Play(string name)
		{
			clip = name;
			Play();
		}

		public void CrossFade(string name)
		{
			Play(name);
		}
	}

	/// <summary>
	/// A perspective camera; its projection is computed from the field of view until one is set.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		private Matrix4x4 projection;

		public float aspect
		{
			get { return Screen.width / (float)Screen.height; }
		}

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (projection != null)
				{
					return projection;
				}
				Matrix4x4 m = new Matrix4x4();
				float f = 1 / Mathf.Tan(fieldOfView * Mathf.PI / 360);
				m[0, 0] = f / aspect;
				m[1, 1] = f;
				m[2, 2] = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
				m[2, 3] = -2 * farClipPlane * nearClipPlane / (farClipPlane - nearClipPlane);
				m[3, 2] = -1;
				return m;
			}
			set { projection = value; }
		}
	}
}
