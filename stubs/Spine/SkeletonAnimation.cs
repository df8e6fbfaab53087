// Stands in for the Spine Unity runtime's skeleton renderer (namespace Spine.Unity): SkeletonAnimation
// holds a Skeleton and an AnimationState and advances it each frame by Time.deltaTime * timeScale.
// Nothing is drawn.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        [SerializeField]
        protected string _animationName;
        public bool loop;
        public float timeScale = 1f;

        [NonSerialized] public bool valid;
        [NonSerialized] public Skeleton skeleton;
        [NonSerialized] public Spine.AnimationState state;

        public Skeleton Skeleton
        {
            get { Initialize(false); return skeleton; }
        }

        public Spine.AnimationState AnimationState
        {
            get { Initialize(false); return state; }
        }

        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
            {
                return;
            }
            skeleton = new Skeleton(new SkeletonData());
            state = new Spine.AnimationState(skeleton.Data);
            valid = true;
            if (!string.IsNullOrEmpty(_animationName))
            {
                state.SetAnimation(0, _animationName, loop);
            }
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        public virtual void Update()
        {
            Initialize(false);
            state.Update(Time.deltaTime * timeScale);
        }
    }
}
