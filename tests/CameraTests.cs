using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CameraTests
{
    [Theory]
    [InlineData(800, 600, 0f, 0.125f, 1f, 0.75f)]
    [InlineData(2520, 1080, 0.119f, 0f, 0.762f, 1f)]
    public void CameraIsLetterboxedOrPillarboxedToSixteenByNine(int width, int height, float x, float y, float rectWidth, float rectHeight)
    {
        Engine.Scenes["Camera"] = () => new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<AspectRatioEnforcer>();
        Screen.width = width;
        Screen.height = height;
        Engine.Play("Camera");
        Engine.Frame();
        Rect rect = GameObject.Find("Main Camera").GetComponent<Camera>().rect;
        Assert.Equal(new[] { x, y, rectWidth, rectHeight }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => System.Math.Abs(a - b) < 0.001f);
    }
}
