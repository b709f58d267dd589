/*
 * Unity helpers that turn a pixel offset into units near a transform, build a transform's
 * slash-separated hierarchy path, and show or hide objects found by path. When a lookup finds
 * nothing, the helpers log through MyDebug rather than throw.
 */
using UnityEngine;
using GalvaNor.Common;

namespace GalvaNor.Unity3d
{
    public static class UnityEngineExtend
    {
        /// <summary>
        /// 屏幕像素转换为局部坐标
        /// </summary>
        public static Vector2 ScreenPixelsToLocalUnit(this Transform t, Vector2 pixelUnit, Camera camera = null)
        {
            if (camera == null) camera = Camera.main;
            var oldPos = camera.WorldToScreenPoint(t.localPosition);
            var unit = new Vector2(0, 0);
            // An axis with a zero pixel offset skips projection and stays 0.
            if (pixelUnit.x != 0)
            {
                var newPos = camera.WorldToScreenPoint(new Vector3(t.localPosition.x + 1, t.localPosition.y, t.localPosition.z));
                // Pixels per unit come from projecting a point one unit over; if that step spans
                // 50 screen pixels, a 100-pixel offset becomes 2 units.
                unit.x = pixelUnit.x / (newPos.x - oldPos.x);
            }
            if (pixelUnit.y != 0)
            {
                var newPos = camera.WorldToScreenPoint(new Vector3(t.localPosition.x, t.localPosition.y + 1, t.localPosition.z));
                unit.y = pixelUnit.y / (newPos.y - oldPos.y);
            }
            return unit;
        }

        /// <summary>
        /// 获取 GameObject 节点 的完整路径
        /// 例如：/Canvas/SafeArea/Notch_Portrait/Button_Down
        /// </summary>
        public static string GetFullPath(this Transform t)
        {
            var path = string.Empty;
            while (t != null)
            {
                // Prepending while climbing to the root gives root-first order, so a Button under
                // Canvas yields /Canvas/Button.
                path = "/" + t.gameObject.name + path;
                t = t.parent;
            }
            return path;
        }

        /// <summary>
        /// 设置一个对象的显示隐藏
        /// </summary>
        public static void activateObject(string path, bool activate)
        {
            // GameObject.Find searches active objects only, so an inactive target falls to the log
            // branch.
            var obj = GameObject.Find(path);
            if (obj != null) {
                obj.SetActive(activate);
            } else {
                MyDebug.Log("GameObject is not find:" + path);
            }
        }

        /// <summary>
        /// 设置父目录下的对象显示隐藏
        /// </summary>
        public static void activateObject(Transform parent, string path, bool activate)
        {
            // The path is relative to parent, and Transform.Find also matches inactive children.
            var obj = parent.Find(path);
            if (obj != null) {
                obj.gameObject.SetActive(activate);
            } else {
                MyDebug.Log("GameObject is not find:" + path);
            }
        }

    }
}
