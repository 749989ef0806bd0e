// Stand-in for the game engine's camera, canvas, physics, input and platform services
// (UnityEngine), with only the members that the scripts and the start call. The host sets the
// mouse position and reads the quit request.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera on an active object.
        /// </summary>
        public static Camera main => PlayerLoop.Objects.Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// A ray from the camera towards the screen point, one unit deep.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, new Vector3(position.x, position.y, 1));
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// For a screen-space canvas: the screen point less the rectangle's position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - rect.position;
            return true;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The stand-in has no colliders, so no ray hits anything.
        /// </summary>
        public static bool Raycast(Ray ray)
        {
            return false;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// From minInclusive up to, not including, maxExclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public enum DeviceType { Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string deviceModel => RuntimeInformation.OSDescription;
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host ends its loop.
        /// </summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// The player's log goes to standard error, so the screen on standard output stays readable.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
