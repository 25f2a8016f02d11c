/*
 * Runs one destructible prop with staged damage: Activate spawns the base model as a child, and
 * OnHit lowers HP. Each time HP falls below the next fraction in HpPencetages, the child is
 * swapped for the next model in Objects. At zero HP the prop spawns its death visuals, calls
 * onDead and raises mDestroyed, and LateUpdate then hides the HP panel and removes the prop from
 * the game world. Stage changes and death both notify the owning MissionChargeDestroy, if
 * SetOwnerMission gave one, and clear the local player's isPowerful flag. OnHit only acts while
 * that flag is set.
 */
using System;
using UnityEngine;

public class DestructibleObjectScript : MonoBehaviour
{
        public delegate void VoidDelegate ();

        public int MaxHp;
        public GameObject BaseObject;
        /// <summary>
        /// Thresholds as fractions of MaxHp, checked in order at index mLevel. Objects needs an
        /// entry for every index used here, and Effects needs either exactly one entry or one per
        /// index.
        /// </summary>
        public float[] HpPencetages;
        public GameObject[] Objects;
        public GameObject[] Effects;
        public GameObject DeadObject;
        public GameObject DeadEffect;
        public GameObject HpPanel;
        public UISprite CurrentHpSprite;
        public bool DoNotDestroy;

        private MissionChargeDestroy mOwnerMission;
        [NonSerialized]
        public bool mDestroyed;
        private int mHp;
        /// <summary>
        /// Number of HpPencetages thresholds already crossed, and the index of the next threshold,
        /// stage model and stage effect.
        /// </summary>
        private int mLevel;
        private GameObject CurrentObject;
        private int mID;
        [NonSerialized]
        public int mTwinID;

        public int ID {
                get {
                        return mID;
                }
        }

        public VoidDelegate onDead;

        /// <summary>
        /// Must run before any hit. mHp starts at 0, so a hit before Activate would take the death
        /// branch at once.
        /// </summary>
        public void Activate ()
        {
                if (BaseObject != null) {
                        CurrentObject = Instantiate (BaseObject) as GameObject;
                        CurrentObject.transform.parent = gameObject.transform;
                        CurrentObject.transform.localPosition = Vector3.zero;
                        CurrentObject.transform.localRotation = Quaternion.identity;
                        CurrentObject.transform.localScale = Vector3.one;

                        // The ID has to be set before Init, because Init files the block under its
                        // ID.
                        if (CurrentObject.GetComponent<TwinBlockScript> () != null) {
                                CurrentObject.GetComponent<TwinBlockScript> ().ID = mTwinID;
                                CurrentObject.GetComponent<TwinBlockScript> ().Init ();
                        }
                }

                if (HpPanel)
                        HpPanel.SetActive (true);

                mHp = MaxHp;
                mLevel = 0;

                if (CurrentHpSprite)
                        CurrentHpSprite.fillAmount = 1.0f;

                mDestroyed = false;
        }

        /// <summary>
        /// Does nothing unless the local player's isPowerful flag is set. isPlayerHit is false only
        /// when the call comes from Destroy(), and it only affects the IceSpike counter.
        /// </summary>
        public void OnHit (int damage, bool isPlayerHit = true)
        {
                Player mPlayer = GameApp.GetInstance ().GetGameWorld ().GetLocalPlayer ();

                if (mPlayer.isPowerful) {
                        if (mPlayer.IsLocal ())
                                mPlayer.HitEnemy ();

                        int hp = mHp - damage;

                        // Example: MaxHp 100, HpPencetages {0.5}, mHp 100, damage 70 gives hp 30,
                        // which is below 50. The model becomes Objects[0], mHp is set to 50 and
                        // mLevel becomes 1. Later hits skip this branch because mLevel equals the
                        // array length.
                        if (mLevel < HpPencetages.Length && hp < MaxHp * HpPencetages [mLevel]) {
                                Destroy (CurrentObject);

                                CurrentObject = Instantiate (Objects [mLevel]) as GameObject;
                                CurrentObject.transform.parent = gameObject.transform;
                                CurrentObject.transform.localPosition = Vector3.zero;
                                CurrentObject.transform.localRotation = Quaternion.identity;
                                CurrentObject.transform.localScale = Vector3.one;
                                // Clearing isPowerful here means the prop ignores further hits
                                // until something sets the flag again.
                                if ((mOwnerMission != null)) {
                                        mOwnerMission.TriggerAction ();
                                        mOwnerMission.AddMissionChargerPoint ();

                                        mOwnerMission.RemoveMissionDestructiblePoint ();
                                        MissionManager.SetMissionGameObjectState (mOwnerMission.mPowerCharger, true);
                                        mPlayer.isPowerful = false;
                                }

                                // With a single effect, every stage reuses Effects[0]. Otherwise
                                // the stage index picks the effect.
                                if ((Effects.Length == 1)) {                                	
                                        if (((null != Effects [0]))) {
                                                Instantiate (Effects [0], CurrentObject.transform.position, Quaternion.identity);
                                        }
                                } else if (Effects.Length > 0) {
                                        if (((null != Effects [mLevel]))) {
                                                Instantiate (Effects [mLevel], CurrentObject.transform.position, Quaternion.identity);
                                        }
                                }

                                // HP snaps to the threshold itself, not to hp, so damage beyond
                                // the threshold is dropped. In the example above, 70 damage still
                                // leaves 50 HP.
                                mHp = (int)(MaxHp * HpPencetages [mLevel]);
                                mLevel++;
                                Debug.Log ("mLevel = " + mLevel);
                        } else {
                                // Death branch, reached only when no threshold is left to cross or
                                // the hit stays above the next threshold.
                                if (hp <= 0) {
                                        mHp = 0;
                                        // With DoNotDestroy the whole prop is deactivated.
                                        // Otherwise only the current model child is destroyed.
                                        if (DoNotDestroy)
                                                gameObject.SetActive (false);
                                        else
                                                Destroy (CurrentObject);

                                        if ((mOwnerMission != null)) {
                                                mOwnerMission.TriggerAction ();
                                                mOwnerMission.AddMissionChargerPoint ();
                                                // Only death, not a stage change, counts toward the
                                                // mission's destroyed number.
                                                mOwnerMission.IncreaseDestroyedNumber ();

                                                mOwnerMission.RemoveMissionDestructiblePoint ();
                                                MissionManager.SetMissionGameObjectState (mOwnerMission.mPowerCharger, true);
                                                mPlayer.isPowerful = false;
                                        }
						
						// Counts destroyed props whose name contains IceSpike on the player, but
						// only for real hits, not for calls through Destroy().
						if(name.Contains("IceSpike"))
						{
							if(isPlayerHit)
								mPlayer.IceSpikeDestroy++;
						}

                                        if (DeadObject != null) {
                                                CurrentObject = Instantiate (DeadObject) as GameObject;
                                                CurrentObject.transform.parent = gameObject.transform;
                                                CurrentObject.transform.localPosition = Vector3.zero;
                                                CurrentObject.transform.localRotation = Quaternion.identity;
                                                CurrentObject.transform.localScale = Vector3.one;
                                        }

                                        if (DeadEffect != null) {
                                                Instantiate (DeadEffect, CurrentObject.transform.position, Quaternion.identity);
                                        }					
										
                                } else {
                                        mHp = hp;
                                }
                        }

                        // After a stage change mHp equals the threshold, so the bar shows that
                        // fraction. Only a zero-HP death reaches onDead.
                        if (mHp > 0) {
                                if (CurrentHpSprite) {
                                        CurrentHpSprite.fillAmount = (float)mHp / (float)MaxHp;
                                }
                        } else {
                                if (onDead != null)
                                        onDead ();

                                mDestroyed = true;
                        }
                }
        }

        /// <summary>
        /// Runs on every LateUpdate while mDestroyed is true.
        /// </summary>
        void LateUpdate ()
        {
                if (mDestroyed) {
                        if (HpPanel != null) {
                                HpPanel.SetActive (false);
                        }
                        GameApp.GetInstance ().GetGameWorld ().RemoveDestructible (gameObject.name);
                }
        }

        public void SetOwnerMission (MissionChargeDestroy mission)
        {
                mOwnerMission = mission;
        }

        /// <summary>
        /// Deals damage equal to the remaining HP. While thresholds remain, hp 0 falls below the
        /// next one, so the call advances one stage instead of reaching the death branch.
        /// </summary>
        public void Destroy ()
        {
                OnHit (mHp, false);
        }
}
