// Small working replacements for the Standard Assets types that TestFPS uses: the cross-platform
// input reader, mouse look, FOV kick and the two head bobs. Own plain code written from the callers.
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Reads the engine's Input.</summary>
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>Turns the body about Y from "Mouse X" and tilts the camera from "Mouse Y", clamped.</summary>
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        internal float YSensitivity = 2f;
        internal bool clampVerticalRotation = true;
        internal float MinimumX = -90f;
        internal float MaximumX = 90f;
        internal bool lockCursor = true;
        float yaw, pitch;

        public void Init(Transform character, Transform camera)
        {
            yaw = character.localEulerAngles.y;
            pitch = Signed(camera.localEulerAngles.x);
        }

        /// <summary>
        /// This stub sets the rotations at once, while the Standard Assets MouseLook can instead
        /// ease toward them when its smooth option is on.
        /// </summary>
        public void LookRotation(Transform character, Transform camera)
        {
            yaw += CrossPlatformInputManager.GetAxis("Mouse X") * XSensitivity;
            pitch -= CrossPlatformInputManager.GetAxis("Mouse Y") * YSensitivity;
            if (clampVerticalRotation) pitch = Mathf.Clamp(pitch, MinimumX, MaximumX);
            character.localRotation = Quaternion.Euler(0f, yaw, 0f);
            camera.localRotation = Quaternion.Euler(pitch, 0f, 0f);
            UpdateCursorLock();
        }

        /// <summary>
        /// This stub locks and hides the cursor on every call; the Standard Assets MouseLook also
        /// frees the cursor on Escape and locks it again on a mouse click.
        /// </summary>
        public void UpdateCursorLock()
        {
            if (!lockCursor) return;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        static float Signed(float angle) => angle > 180f ? angle - 360f : angle;
    }
}

namespace UnityStandardAssets.Utility
{
    /// <summary>Widens the camera's field of view when running starts and restores it when it stops.</summary>
    [Serializable]
    public class FOVKick
    {
        internal Camera Camera;
        internal float originalFov;
        internal float FOVIncrease = 3f;
        internal float TimeToIncrease = 1f;
        internal float TimeToDecrease = 1f;

        public void Setup(Camera camera)
        {
            Camera = camera;
            originalFov = camera.fieldOfView;
        }

        public IEnumerator FOVKickUp() => Blend(originalFov + FOVIncrease, TimeToIncrease);

        public IEnumerator FOVKickDown() => Blend(originalFov, TimeToDecrease);

        /// <summary>
        /// This stub blends linearly, while the Standard Assets FOVKick shapes the rise with an
        /// AnimationCurve.
        /// </summary>
        IEnumerator Blend(float target, float duration)
        {
            float from = Camera.fieldOfView;
            for (float t = 0f; t < duration; t += Time.deltaTime)
            {
                Camera.fieldOfView = from + (target - from) * (t / duration);
                yield return null;
            }
            Camera.fieldOfView = target;
        }
    }

    /// <summary>A head-bob offset from the camera's start that follows the step cycle.</summary>
    [Serializable]
    public class CurveControlledBob
    {
        internal float HorizontalBobRange = 0.1f;
        internal float VerticalBobRange = 0.1f;
        internal float VerticaltoHorizontalRatio = 2f;
        Vector3 origin;
        float interval = 1f;
        float cycle;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            origin = camera.transform.localPosition;
            interval = bobBaseInterval > 0f ? bobBaseInterval : 1f;
        }

        /// <summary>
        /// This stub uses plain sine waves where the Standard Assets bob evaluates an
        /// AnimationCurve.
        /// </summary>
        public Vector3 DoHeadBob(float speed)
        {
            cycle = (cycle + speed * Time.deltaTime / interval) % 1f;
            float angle = cycle * 2f * Mathf.PI;
            return origin + new Vector3(Mathf.Sin(angle) * HorizontalBobRange,
                Mathf.Sin(angle * VerticaltoHorizontalRatio) * VerticalBobRange, 0f);
        }
    }

    /// <summary>Dips its offset after a landing and brings it back.</summary>
    [Serializable]
    public class LerpControlledBob
    {
        internal float BobDuration = 0.2f;
        internal float BobAmount = 0.1f;
        float offset;

        public float Offset() => offset;

        public IEnumerator DoBobCycle()
        {
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                offset = Mathf.Lerp(0f, BobAmount, t / BobDuration);
                yield return null;
            }
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                yield return null;
            }
            offset = 0f;
        }
    }
}
