/*
 * Moves the object back and forth through a random local-space path around a rest position, using
 * iTween. The rest position is captured in Awake, again on each enable when initPosEveryEnable is
 * set, or at the end of the enabling frame when startAtSecondFrame is set. MoveAnim then builds
 * ten random points around that position and hands them to iTween.MoveTo with linear easing and
 * ping-pong looping. Each enable first stops any iTween and coroutines already running on the
 * object, so a re-enabled object starts a fresh path. Along y, points can be clamped against
 * world-space upperLimit and lowLimit.
 */
using UnityEngine;
using System.Collections;
public class DCHoverMove : MonoBehaviour
    {
        private Vector3 initPos;
        public bool initPosEveryEnable = false;
        public float range = 5.0f;
        public float speed = 0.5f;
        public bool x = false;
        public bool y = true;
        public bool z = false;
        /// <summary>
        /// When true, the rest position is read at the end of the enabling frame instead of in
        /// Awake, so position changes made earlier in that frame are included.
        /// </summary>
        public bool startAtSecondFrame = false;
        public bool useLimit = false;
        public float upperLimit;
        public float lowLimit;

        void Awake()
        {
            if (!startAtSecondFrame)
            {
                initPos = transform.localPosition;
            }

        }

        void OnEnable()
        {
            iTween.Stop(gameObject);
            StopAllCoroutines();

            if (!startAtSecondFrame)
            {
                if (initPosEveryEnable)
                    initPos = transform.localPosition;
                MoveAnim();
            }
            else
            {
                StartCoroutine(StartAtSecondFrame());
            }
        }

        IEnumerator StartAtSecondFrame()
        {
            // Waiting for the end of the frame lets updates that run in the enabling frame settle
            // the local position before it is captured.
            yield return new WaitForEndOfFrame();
            initPos = transform.localPosition;
            MoveAnim();
        }

        float GetRandomYPos()
        {
            // The limits are checked against the current world position.y, not against initPos.
            // Example: position.y 3, upperLimit 5 and a random offset of 4 give 7 > 5, so the
            // offset becomes 5 - 3 = 2.
            float tmpY = Random.Range(-range, range);
            if (useLimit)
            {
                if (transform.position.y + tmpY > upperLimit)
                {
                    tmpY = upperLimit - transform.position.y;

                }
            }
            if (useLimit)
            {
                if (transform.position.y + tmpY < lowLimit)
                {
                    tmpY = lowLimit - transform.position.y;
                }
            }

            return tmpY;
        }

        Vector3[] GetLoopPath(int pointCount)
        {
            Vector3[] ret = new Vector3[pointCount];

            for (int i = 0; i < pointCount; i++)
            {
                // Each of the pointCount points is initPos plus an independent random offset on
                // each enabled axis. Disabled axes stay at the rest value.
                ret[i] = initPos + new Vector3(x == false ? 0 : Random.Range(-range, range),
                                            y == false ? 0 : GetRandomYPos(),
                                            z == false ? 0 : Random.Range(-range, range));
            }


            return ret;
        }

        /// <summary>
        /// A new random path is built on every call. Ping-pong makes the object run the ten points
        /// forward, then backward, repeatedly.
        /// </summary>
        public void MoveAnim()
        {
            // 랜덤로 움직인다.
            iTween.MoveTo(gameObject, iTween.Hash("movetopath", false, "islocal", true,
                                                                "speed", speed, "easetype", iTween.EaseType.linear,
                                                                "looptype", iTween.LoopType.pingPong, // pingpong
                                                                "path", GetLoopPath(10)));
        }
    }
