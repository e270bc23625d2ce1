/*
 * Checks three smaller scripts: the camera shaker's offset and its one-instance rule, and the ball
 * controller's steering by arrow key and its list of collision callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OtherPartsTests : EngineTest
{
    [Fact]
    public void ShakeMovesWithinRadiusThenPutsBack()
    {
        // instance is static, so it is cleared first; otherwise a shaker left over from an earlier
        // test would count as the first one.
        ScreenShakeEffect.instance = null;
        var camera = Make("Main Camera", "MainCamera", 5, 5, typeof(Camera));
        var shaker = Make("Shaker", "Untagged", 5, 5, typeof(ScreenShakeEffect));
        // Parented to the camera so that localPosition is exactly the shake offset.
        shaker.transform.parent = camera.transform;
        EngineHost.Step();

        ScreenShakeEffect.Shake(0.2f, 0.5f);
        for (int i = 0; i < 5; i++)
        {
            EngineHost.Step();
            Vector3 offset = shaker.transform.localPosition;
            // Every frame of the shake sits on the 0.5 radius, within 0.0001 either way.
            Assert.True(offset.magnitude <= 0.5001f && offset.magnitude > 0.4999f, $"offset {offset}");
        }
        EngineHost.Run(0.2f);
        // Once the 0.2 s has run out, the offset is zero and the shaker is back on the camera at
        // (5, 5).
        Assert.Equal(Vector3.zero, shaker.transform.localPosition);
        AssertAt(5, 5, shaker);
    }

    [Fact]
    public void ASecondShakerRemovesItselfAndKeepsTheFirst()
    {
        ScreenShakeEffect.instance = null;
        var first = Make("First", "Untagged", 0, 0, typeof(ScreenShakeEffect)).GetComponent<ScreenShakeEffect>();
        var second = Make("Second", "Untagged", 0, 0, typeof(ScreenShakeEffect));
        EngineHost.Step();
        Assert.Same(first, ScreenShakeEffect.instance);
        Assert.Null(second.GetComponent<ScreenShakeEffect>());
    }

    [Fact]
    public void AxesAccelerateTheBallAndCollisionsRunTheCallbacksInOrder()
    {
        var ball = Make("Ball", "Untagged", 0, 0, typeof(Rigidbody), typeof(BoxCollider));
        var controller = ball.AddComponent<EECS494FunBallController>();
        var wall = Make("Wall", "wall", 3, 0, typeof(BoxCollider));
        var calls = new List<string>();
        controller.collision_callbacks.Add(c => calls.Add("first " + c.gameObject.name));
        controller.collision_callbacks.Add(c => calls.Add("second " + c.gameObject.name));
        EngineHost.Step();
        // The z speed of 5 checks that motion stays in the plane: a second later z is still 0.
        ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);

        EngineHost.Hold(KeyCode.RightArrow);
        EngineHost.Run(1f);
        // One second of RightArrow gives an x speed near 1.
        Assert.InRange(ball.GetComponent<Rigidbody>().velocity.x, 0.95f, 1.05f);
        Assert.Equal(0f, ball.transform.position.z);
        Assert.Empty(calls);

        EngineHost.Run(2f);
        // Each callback fires once, in the order it was added, when the ball meets the wall at x =
        // 3.
        Assert.Equal(new[] { "first Wall", "second Wall" }, calls);
        Assert.True(ball.transform.position.x <= 2f, "the ball is stopped short at the wall");
    }
}
