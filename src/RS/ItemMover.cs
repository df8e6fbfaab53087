using UnityEngine;

namespace RS
{
    /// <summary>
    /// Drops a popped item from where it appeared down to the ground line, speeding up as it falls
    /// (DropTime seconds), drifting a little forward.
    /// </summary>
    public class ItemMover : MonoBehaviour
    {
        public float DropTime = 0.5f;
        public float DriftX = 20f;

        private Vector3 mStart;
        private float mStartSpeed;
        private float mGroundY;
        private float mTime;
        private bool mMoving = false;

        /// <summary>
        /// Starts the fall (speedY: an upward kick in units/s) down to groundY (world space).
        /// </summary>
        public void DropStart(float speedY, float groundY)
        {
            mStart = transform.position;
            mStartSpeed = speedY;
            mGroundY = groundY;
            mTime = 0;
            mMoving = true;
        }

        /// <summary>
        /// One step of the fall; false once the item lies on the ground.
        /// </summary>
        public bool UpdateMove()
        {
            if (!mMoving)
            {
                return false;
            }
            mTime += Time.deltaTime;
            float t = Mathf.Clamp01(mTime / DropTime);
            float y = mStart.y + mStartSpeed * mTime * (1 - t) + (mGroundY - mStart.y) * t * t;
            transform.position = new Vector3(mStart.x + DriftX * t, y, mStart.z);
            if (t >= 1)
            {
                mMoving = false;
            }
            return mMoving;
        }
    }
}
