/*
 * Builds a three-level object hierarchy, then checks the UnityEngineExtend helpers: full-path
 * lookup, hiding and showing by absolute path or by child name under a parent, the log entry for a
 * missing path, and pixel-to-unit conversion with an orthographic camera.
 */
using GalvaNor.Unity3d;
using UnityEngine;
using Xunit;

namespace GalvaNor.Tests
{
    public class UnityEngineExtendTests : Phone
    {
        [Fact]
        public void FindsShowsHidesAndMeasuresObjects()
        {
            GameObject canvas = new GameObject("ExtendCanvas");
            GameObject panel = new GameObject("Panel");
            GameObject button = new GameObject("Button");
            panel.transform.parent = canvas.transform;
            button.transform.parent = panel.transform;

            Assert.Equal("/ExtendCanvas/Panel/Button", button.transform.GetFullPath());
            // Deactivating by absolute path first gives the later call by child name a change to
            // undo.
            UnityEngineExtend.activateObject("/ExtendCanvas/Panel/Button", false);
            Assert.False(button.activeSelf);
            UnityEngineExtend.activateObject(panel.transform, "Button", true);
            Assert.True(button.activeSelf);
            Assert.Contains("GameObject is not find:/ExtendCanvas/Missing", Logs(() => UnityEngineExtend.activateObject("/ExtendCanvas/Missing", true)));

            Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.orthographicSize = 5;
            camera.pixelHeight = 1000;
            button.transform.localPosition = new Vector3(2, 3, 0);
            // The expected values equal the pixels times 2*5/1000 = 0.01, so 250 px gives 2.5. The
            // button's localPosition of (2,3) is not added to the result.
            Assert.Equal(new Vector2(2.5f, 0), button.transform.ScreenPixelsToLocalUnit(new Vector2(250, 0)));
            Assert.Equal(new Vector2(0, -0.5f), button.transform.ScreenPixelsToLocalUnit(new Vector2(0, -50)));
        }
    }
}
