/*
 * Runs MoveToScript and FireLineScript for set frame counts and checks their positions against
 * speed times elapsed frames. It also checks that a pooled tracer turns itself off once it has
 * passed its end point.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MoveToScriptTests
{
    [Fact]
    public void MovesTowardItsTargetAtFiveUnitsASecond()
    {
        EngineLoop.Reset();
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(10f, 0f, 0f);
        MoveToScript script = new GameObject("Mover").AddComponent<MoveToScript>();
        script.to = target.transform;

        // Five units a second, as the test name puts it, and x = 5 after 30 frames together imply
        // a frame step of 1/30 s.
        EngineLoop.Frames(30);

        Assert.Equal(5f, script.transform.position.x, 2);
        Assert.Equal(0f, script.transform.position.y, 2);
    }

    [Fact]
    public void ATracerThePoolTurnsToFaceItsWayFliesToItsEndAndTurnsOff()
    {
        EngineLoop.Reset();
        typeof(GameApp).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ObjectPool pool = new ObjectPool();
        pool.Init("Tracer", null, 0, 10f);
        Vector3 end = new Vector3(20f, 0f, 0f);
        FireLineScript tracer = pool.CreateObject(Vector3.zero, end.normalized).AddComponent<FireLineScript>();
        tracer.beginPos = Vector3.zero;
        tracer.endPos = end;
        tracer.speed = 30f;

        // At speed 30, ten frames carry the tracer 10 units along +x. Fifteen more bring it to 25
        // frames, enough to pass the 20-unit end.
        EngineLoop.Frames(10);
        Assert.Equal(10f, tracer.transform.position.x, 1);
        Assert.Equal(0f, tracer.transform.position.z, 1);
        EngineLoop.Frames(15);
        Assert.False(tracer.gameObject.activeSelf);
    }
}
