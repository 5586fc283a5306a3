/*
 * Checks that the main camera keeps its offset to the worker while it walks, that dragging changes
 * the pitch only between 15 and 60 degrees, and that scrolling changes the distance only between 8
 * and 30.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Play
{
    [Fact]
    public void TheCameraFollowsTheWorkerOrbitsWithinItsPitchAndZoomsWithinItsDistance()
    {
        Transform camera = Camera.main.transform, worker = lab.Worker.transform;
        Vector3 offset = camera.position - worker.position;
        Do("click 500 300", "wait 7");
        Assert.Equal(offset, camera.position - worker.position);

        Do("drag 40 100", "wait 1");
        Assert.Equal(60, camera.eulerAngles.x, 1);
        // Orbiting keeps the distance at 20 but changes the offset.
        Assert.Equal(20, Vector3.Distance(camera.position, worker.position), 1);
        Assert.NotEqual(offset, camera.position - worker.position);
        Do("drag 0 -100", "wait 1");
        Assert.Equal(15, camera.eulerAngles.x, 1);

        Do("scroll 100", "wait 1");
        Assert.Equal(8, Vector3.Distance(camera.position, worker.position), 1);
        Do("scroll -100", "wait 1");
        Assert.Equal(30, Vector3.Distance(camera.position, worker.position), 1);
    }
}
