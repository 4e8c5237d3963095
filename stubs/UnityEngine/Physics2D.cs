// A plain stand-in of the Unity engine, not the engine itself: 2D bodies and boxes. Bodies fall and
// move by their velocity each fixed step; boxes are axis-aligned, and every box is a trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
	}

	public abstract class Collider2D : Component
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Vector2 center { get { return (Vector2)transform.position + offset; } }

		internal bool Contains(Vector2 point)
		{
			return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2;
		}

		internal bool Overlaps(BoxCollider2D other)
		{
			return Math.Abs(center.x - other.center.x) < (size.x + other.size.x) / 2 && Math.Abs(center.y - other.center.y) < (size.y + other.size.y) / 2;
		}
	}

	public static class Physics2D
	{
		static readonly Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>
		/// A collider whose box holds the point, the one nearest the camera (lowest z) where several
		/// do; null where none does.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			BoxCollider2D found = null;
			foreach (BoxCollider2D box in Boxes())
				if (box.Contains(point) && (found == null || box.transform.position.z < found.transform.position.z))
					found = box;
			return found;
		}

		static List<BoxCollider2D> Boxes()
		{
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach (GameObject o in Engine.objects)
				foreach (Component c in o.components)
					if (c is BoxCollider2D box)
						boxes.Add(box);
			return boxes;
		}

		/// <summary>
		/// Moves the dynamic bodies, then sends OnTriggerEnter2D to the scripts of both objects of
		/// each pair of boxes that has begun to overlap, where at least one of them has a body.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (GameObject o in Engine.objects.ToArray())
			{
				Rigidbody2D body = o.GetComponent<Rigidbody2D>();
				if (body == null || body.isKinematic)
					continue;
				body.velocity = body.velocity + (dt * body.gravityScale) * gravity;
				o.transform.position = o.transform.position + (Vector3)(dt * body.velocity);
			}

			List<BoxCollider2D> boxes = Boxes();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
						entered.Add((a, b));
				}
			touching = now;
			foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
			{
				Engine.SendTo(a.gameObject, "OnTriggerEnter2D", b);
				Engine.SendTo(b.gameObject, "OnTriggerEnter2D", a);
			}
		}
	}
}
