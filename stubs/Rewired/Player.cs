// Stand-in for the Rewired input plug-in: a plain input source fed by the host program, written for this project.

namespace Rewired
{
    /// <summary>
    /// A player reading the shared action state fed by the host (see ReInput). An axis action whose
    /// value is not 0 counts as a pressed button; a pressed button action reads 1 as an axis.
    /// Vibration has two motors; levels are kept so they can be read back, and a level set with a
    /// positive duration reads 0 once that much unscaled time has passed.
    /// </summary>
    public sealed class Player
    {
        private const int MotorCount = 2;
        private readonly float[] levels = new float[MotorCount], endTimes = new float[MotorCount];

        public bool GetButton(string actionName) => ReInput.State(actionName)?.held ?? false;
        public bool GetButtonDown(string actionName) => ReInput.State(actionName)?.down ?? false;
        public bool GetButtonUp(string actionName) => ReInput.State(actionName)?.up ?? false;

        public float GetAxis(string actionName)
        {
            ReInput.ActionState s = ReInput.State(actionName);
            if (s == null) return 0f;
            return s.axis != 0f ? s.axis : (s.pressed ? 1f : 0f);
        }

        public float GetVibration(int motorIndex)
        {
            if (motorIndex < 0 || motorIndex >= MotorCount) return 0f;
            if (endTimes[motorIndex] > 0f && UnityEngine.Time.unscaledTime >= endTimes[motorIndex])
            {
                levels[motorIndex] = 0f;
                endTimes[motorIndex] = 0f;
            }
            return levels[motorIndex];
        }

        /// <summary>Sets a motor level (clamped to 0..1) for duration seconds; 0 or less means until stopped.</summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            if (motorIndex < 0 || motorIndex >= MotorCount) return;
            float level = motorLevel < 0f ? 0f : (motorLevel > 1f ? 1f : motorLevel);
            levels[motorIndex] = level;
            endTimes[motorIndex] = duration > 0f ? UnityEngine.Time.unscaledTime + duration : 0f;
        }

        public void StopVibration()
        {
            for (int i = 0; i < MotorCount; i++)
            {
                levels[i] = 0f;
                endTimes[i] = 0f;
            }
        }
    }
}
