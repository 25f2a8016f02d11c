/*
 * Escort target that a mission must protect. Init spawns its prefab and starts it idle. Each
 * Update passes the item to a shared state object, which calls back into DoIdle, DoRun or DoDead.
 * Idle waits for WaitTimes at the current point, then runs the NavMeshAgent to the next path
 * point. When the item gets there, it goes idle again, and the leader also advances OwnerMission's
 * step. Damage lowers Hp, updates the HP bar and the mission-wide lowest HP percentage, and at
 * zero HP moves the item to the dead state, which hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProtectedItem : GameUnit
{
        public Mission OwnerMission;

        public Vector3 SpawnPosition { get; set; }

        public Quaternion spawnRotation { get; set; }

        public string PrefabName { get; set; }

        public bool CanMove { get; set; }

        /// <summary>
        /// PathPoints, SpeedValues and WaitTimes are index-aligned. Leg k heads to PathPoints[k-1]
        /// at SpeedValues[k-1], and WaitTimes is read at indices 0 to PathPoints.Count, so it needs
        /// one more entry than PathPoints.
        /// </summary>
        public List<float> SpeedValues { get; set; }

        public List<float> WaitTimes { get; set; }

        public List<GameObject> PathPoints { get; set; }

        public bool Arrived { get; set; }

        public bool Destroyed { get; set; }

        public EProtectionItemType ItemType;

        private ProtectedItemState mState;

        private NavMeshAgent mNavMeshAgent;

        /// <summary>
        /// 0 before the first leg. A value k means the item is heading to, or waiting at,
        /// PathPoints[k-1].
        /// </summary>
        private int mCurrentPathPointIndex;

        private ProtectedItemHpScript mHpScript;

        private Timer mRunChecker = new Timer ();

        /// <summary>
        /// Only the leader advances the mission's action step on arrival, so a group of items
        /// triggers each step once.
        /// </summary>
        private bool mIsLeader;

        public bool IsLeader {
                get {
                        return mIsLeader;
                }
                set {
                        mIsLeader = value;
                }
        }

        /// <summary>
        /// The states hold no data, so every item shares these instances. EndCurrentState and
        /// InPlayingState compare against them by reference.
        /// </summary>
        public static ProtectedItemIdleState IDLE_STATE = new ProtectedItemIdleState ();

        public static ProtectedItemRunState RUN_STATE = new ProtectedItemRunState ();

        public static ProtectedItemDeadState DEAD_STATE = new ProtectedItemDeadState ();

        private float IdleStartTime;

        /// <summary>
        /// PrefabName, SpawnPosition, spawnRotation and MaxHp must be set before this call, because
        /// they are read here.
        /// </summary>
        public void Init ()
        {
                GameObject prefabObject = Resources.Load (PrefabName) as GameObject;
                entityObject = (GameObject)MonoBehaviour.Instantiate (prefabObject, SpawnPosition, spawnRotation);
                entityObject.name = Name;
                entityTransform = entityObject.transform;
                collider = entityObject.transform.collider;
                Arrived = false;
                Destroyed = false;
                mIsLeader = false;

                mHpScript = entityObject.GetComponent<ProtectedItemHpScript> ();
                Hp = MaxHp;

                mNavMeshAgent = entityObject.GetComponent<NavMeshAgent> ();
                mRunChecker.SetTimer (1.0f, false);
                StartIdle ();
        }

        public void Update ()
        {
                mState.Update (this, Time.deltaTime);
        }

        public void SetState (ProtectedItemState newState)
        {
                mState = newState;
        }

        /// <summary>
        /// Also false once the spawned object is gone, so later hits are ignored.
        /// </summary>
        public override bool InPlayingState ()
        {
                return mState != DEAD_STATE && entityObject != null;
        }

        public override void OnHit (DamageProperty dp)
        {
                int damage = dp.damage;

                if (InPlayingState ()) {
                        Hp -= damage;
                        Hp = Mathf.Clamp (Hp, 0, MaxHp);
                        // Keeps only the lowest value reported so far. With MaxHp 200 and Hp 150
                        // the reading is 75, but if the stored value is already 60 it stays 60.
                        MissionManager.GetInstance ().ProtectedItemHpPercentage = Mathf.Clamp (100.0f * Hp / MaxHp, 0, MissionManager.GetInstance ().ProtectedItemHpPercentage);

                        mHpScript.SetHpFillAmount (Hp / (float)MaxHp);

                        if (Hp <= 0) {
                                StartDead ();
                        }
                }
        }

        public void EndCurrentState ()
        {
                if (mState == IDLE_STATE)
                        EndIdle ();
                else if (mState == RUN_STATE)
                        EndRun ();
                else if (mState == DEAD_STATE)
                        EndDead ();
        }

        public void StartIdle ()
        {
                SetState (IDLE_STATE);
                IdleStartTime = Time.time;
        }

        /// <summary>
        /// Example with two path points: the index goes 0 to 1 to 2, running a leg after each wait.
        /// After WaitTimes[2] it becomes 3, which exceeds Count, so Arrived is set and the item
        /// stays idle.
        /// </summary>
        public void DoIdle ()
        {
                if (!Arrived && CanMove &&
                (Time.time - IdleStartTime >= WaitTimes [mCurrentPathPointIndex])) {
                        mCurrentPathPointIndex++;
                        if (mCurrentPathPointIndex > PathPoints.Count) {
                                Arrived = true;
                        } else {
                                StartRun ();
                        }
                }
        }

        private void EndIdle ()
        {

        }

        /// <summary>
        /// The index has already been advanced in DoIdle, so index minus one is the target of this
        /// leg.
        /// </summary>
        public void StartRun ()
        {
                SetState (RUN_STATE);

                if (null != mNavMeshAgent) {
                        mNavMeshAgent.enabled = true;
                        mNavMeshAgent.SetDestination (PathPoints [mCurrentPathPointIndex - 1].transform.position);
                        mNavMeshAgent.speed = SpeedValues [mCurrentPathPointIndex - 1];
                }
        }

        public void DoRun ()
        {
                // The arrival check runs only when mRunChecker is ready, not every frame.
                if (mRunChecker.Ready ()) {
                        mRunChecker.Do ();

                        Vector3 vDest = entityTransform.position - PathPoints [mCurrentPathPointIndex - 1].transform.position;

                        // A squared distance below 1 means within one unit of the path point.
                        if (vDest.sqrMagnitude < 1)
                        {
                                if (mIsLeader)
                                        OwnerMission.TriggerAction ();
                                StartIdle ();
                        }
                }
				
                // Keeps the horizontal facing but takes the vertical part from the agent's
                // velocity direction, so the model pitches along slopes.
                if( null != mNavMeshAgent){
					entityTransform.LookAt(entityTransform.position + 
						new Vector3(entityTransform.forward.x, mNavMeshAgent.velocity.normalized.y, entityTransform.forward.z));
                }
        }

        private void EndRun ()
        {
                // The agent is disabled when the leg ends, and StartRun enables it again.
                if (null != mNavMeshAgent && mNavMeshAgent.enabled) {
                        mNavMeshAgent.Stop (true);
                        mNavMeshAgent.enabled = false;
                }
        }

        /// <summary>
        /// Ends the current state first, so a running item's agent is stopped before it is marked
        /// dead.
        /// </summary>
        public void StartDead ()
        {
                EndCurrentState ();
                SetState (DEAD_STATE);
                Destroyed = true;
        }

        /// <summary>
        /// Runs on every Update while in the dead state, so Hide is called each frame.
        /// </summary>
        public void DoDead ()
        {
                EndDead ();
        }

        private void EndDead ()
        {
                Hide ();
        }

        /// <summary>
        /// Only TANK items get a hit radius, 4 units. Every other type returns 0.
        /// </summary>
        public override float GetHitColliderRadius ()
        {
                if (ItemType == EProtectionItemType.TANK) {
                        return 4f;
                }
                return 0f;
        }

        /// <summary>
        /// Example: with 4 path points and index 3 the result is 2 / 4 = 0.5.
        /// </summary>
        public float GetCurrentIndexPercent ()
        {
                return (float)(mCurrentPathPointIndex - 1) / (float)PathPoints.Count;
        }
}

public abstract class ProtectedItemState
{
        public virtual void Update (ProtectedItem item, float deltaTime)
        {

        }
}

public class ProtectedItemIdleState : ProtectedItemState
{
        public override void Update (ProtectedItem item, float deltaTime)
        {
                // Both active states also check Hp themselves, so an item whose Hp reaches zero
                // outside OnHit still dies.
                if (item.Hp <= 0) {
                        item.StartDead ();
                        return;
                }

                item.DoIdle ();
        }
}

public class ProtectedItemRunState : ProtectedItemState
{
        public override void Update (ProtectedItem item, float deltaTime)
        {
                if (item.Hp <= 0) {
                        item.StartDead ();
                        return;
                }

                item.DoRun ();
        }
}

public class ProtectedItemDeadState : ProtectedItemState
{
        public override void Update (ProtectedItem item, float deltaTime)
        {
                item.DoDead ();
        }
}
