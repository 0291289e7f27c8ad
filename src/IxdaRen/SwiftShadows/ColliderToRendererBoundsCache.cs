using IxdaRen.SwiftShadows.Internal;
using UnityEngine;
using System.Collections.Generic;

namespace IxdaRen.SwiftShadows {
	public class ColliderToRendererBoundsCache {
		private readonly ExposedDictionary<Collider, Bounds> _map = new ExposedDictionary<Collider, Bounds>(new ColliderEqualityComparer());

		/// <summary>
		/// Bounds are read once per collider and cached, so a renderer that moves later still
		/// returns its first bounds. False and nothing cached when the collider's object has no
		/// Renderer.
		/// </summary>
		public bool GetRendererBoundsFromCollider(Collider collider, out Bounds bounds) {
			if (!_map.TryGetValue(collider, out bounds)) {
				Renderer renderer = collider.GetComponent<Renderer>();
				if (renderer == null) return false;

				bounds = renderer.bounds;
				_map.Add(collider, bounds);
			}
			return true;
		}

		public void Clear() {
			_map.Clear();
		}

		private sealed class ColliderEqualityComparer : IEqualityComparer<Collider> {
			public bool Equals(Collider x, Collider y) {
				// Two colliders match only when they are the same instance.
				return x.GetInstanceID() == y.GetInstanceID();
			}

			/// <summary>
			/// Every key lands in one bucket, so each lookup compares against all cached colliders
			/// and gets slower as the cache grows; Clear resets it.
			/// </summary>
			public int GetHashCode(Collider obj) {
				// Always returning the same hash code is a dirty, but very simple and fast way to avoid writing a custom hash combiner
				return 0;
			}
		}
	}
}
