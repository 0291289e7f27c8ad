/*
 * Checks that ColliderToRendererBoundsCache keeps the bounds it first got for a collider even
 * after the object moves, gives fresh bounds after Clear, and returns false for a collider whose
 * object has no renderer.
 */
using IxdaRen.SwiftShadows;
using UnityEngine;
using Xunit;

public class BoundsCacheTests : GameTest
{
    [Fact]
    public void KeepsTheFirstBoundsAndNeedsARenderer()
    {
        ColliderToRendererBoundsCache cache = new ColliderToRendererBoundsCache();
        GameObject box = new GameObject("Box");
        Collider collider = box.AddComponent<BoxCollider>();
        box.AddComponent<MeshRenderer>();
        box.transform.position = new Vector3(1, 2, 3);
        Assert.True(cache.GetRendererBoundsFromCollider(collider, out Bounds first));
        Assert.Equal(new Vector3(1, 2, 3), first.center);
        box.transform.position = new Vector3(5, 5, 5);
        Assert.True(cache.GetRendererBoundsFromCollider(collider, out Bounds kept));
        // The box moved from (1, 2, 3) to (5, 5, 5), yet the cached bounds still centre on (1, 2,
        // 3).
        Assert.Equal(first, kept);
        cache.Clear();
        Assert.True(cache.GetRendererBoundsFromCollider(collider, out Bounds fresh));
        Assert.Equal(new Vector3(5, 5, 5), fresh.center);
        Assert.False(cache.GetRendererBoundsFromCollider(new GameObject("Bare").AddComponent<BoxCollider>(), out _));
    }
}
