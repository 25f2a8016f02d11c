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

        EngineLoop.Frames(30);

        Assert.Equal(5f, script.transform.position.x, 2);
        Assert.Equal(0f, script.transform.position.y, 2);
    }
}
