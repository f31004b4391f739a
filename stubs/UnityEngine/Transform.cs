// A stand-in for the Unity engine, which can't be had here: vectors, rotations and transforms, with
// only what the game's scripts and the start use.
using System;
using System.Globalization;

namespace UnityEngine {

	public enum Space {World, Self};

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public void Set(float newX, float newY, float newZ){
			x = newX;
			y = newY;
			z = newZ;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;

		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public override string ToString(){
			return "(" + Round(x) + ", " + Round(y) + ", " + Round(z) + ")";
		}

		static string Round(float f){
			// Adding 0 turns a rounded -0 into 0.
			return (Math.Round(f, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>
		/// Degrees about z, then x, then y, as the engine turns them.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z){
			return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
		}

		static Quaternion Axis(Vector3 axis, float degrees){
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	/// <summary>
	/// Holds its place and turn relative to its parent; the world ones are worked out from them.
	/// </summary>
	public class Transform : Component {
		Transform up;
		Quaternion turn = Quaternion.identity;

		public Vector3 localPosition { get; set; }

		public Transform parent {
			get => up;
			set => SetParent(value);
		}

		public Vector3 position {
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}

		public Quaternion rotation {
			get => up == null ? turn : up.rotation * turn;
			set => turn = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		/// <summary>
		/// Keeps the world position and rotation, as the engine does.
		/// </summary>
		public void SetParent(Transform p){
			Vector3 pos = position;
			Quaternion rot = rotation;
			up = p;
			position = pos;
			rotation = rot;
			Engine.Log(gameObject.name + (p == null ? ": dropped" : ": held by " + p.gameObject.name));
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self){
			Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}

		public Vector3 TransformDirection(Vector3 direction){
			return rotation * direction;
		}

		/// <summary>
		/// Turns forward to the point, with the world's up kept up.
		/// </summary>
		public void LookAt(Vector3 worldPosition){
			Vector3 d = worldPosition - position;
			double pitch = Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			double yaw = Math.Atan2(d.x, d.z);
			rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
		}
	}
}
