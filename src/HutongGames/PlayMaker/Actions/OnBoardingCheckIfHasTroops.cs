/*
 * Picks the next onboarding branch. It skips training when the user has more than troopsNeeded
 * troops of the given tier and type, or when the OnboardingMonsterAttacked PlayerPrefs key exists.
 * Otherwise it goes to the free step while a train timer exists, and to the next step if not. Each
 * branch sends an event rather than calling Finish.
 */
using HutongGames.PlayMaker;
using SimpleJson;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.GUI)]
    public class OnBoardingCheckIfHasTroops : FsmStateAction
    {
        public FsmEvent GoToNextStep;
        public FsmEvent GoToFreeStep;
        public FsmEvent SkipTrainingSteps;
        public int troopTier;
        public int troopType;
        public int troopsNeeded;
        
        public override void OnEnter()
        {
            // The count must exceed troopsNeeded: with troopsNeeded 10, exactly 10 troops do not
            // skip.
            if (GetTroopsFromJson(Game.Instance.UserTroops, (uint)troopTier, (uint)troopType) > troopsNeeded|| PlayerPrefs.HasKey("OnboardingMonsterAttacked"))
            {
                Fsm.Event(SkipTrainingSteps);
            }
            else
            {
                TrainTroopsTimer t =  Game.Instance.TrainTimer;
                if(t != null)
                {
                    Fsm.Event(GoToFreeStep);
                }
                else
                    Fsm.Event(GoToNextStep);
            }
            
        }

        /// <summary>
        /// Reads json[tier][type] as an integer, using the numbers as string keys, and returns 0
        /// when either key is missing.
        /// </summary>
        private int GetTroopsFromJson(JSONNode json, uint tier, uint type)
        {
            JSONNode node;
            object val;
            if (json.TryGetValue(tier.ToString(), out val))
            {
                node = val as JSONNode;
                if (node.TryGetValue(type.ToString(), out val))
                {
                    return ConvertJson.ToInt32(val);
                }
            }
            return 0;
        }
    }
}
