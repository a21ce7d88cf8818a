using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Utility class for checking for various conditions to see if a player meets them to use specials items.
/// </summary>
public class UseItemConditions : MonoBehaviour
{
    public UseItemConditions()
    {
    }

    public static bool CanUseBoost(ItemBoost item)
    {
        if(item.IsPeaceShield())
        {
            int marchesNotAble = 0;

            // Go through marches and check army that's attacking
            marchesNotAble += GameManager.Instance.PlayerMarchesInfo.Where(x => x.MarchType == March.Type.Attack || 
                x.MarchType == March.Type.Scout || x.MarchType == March.Type.ReturningAttack || x.MarchType == March.Type.ScoutReturn || 
                x.MarchType == March.Type.Reinforce || x.MarchType == March.Type.ReturningReinforce || x.MarchType == March.Type.RallyJoin || 
                x.MarchType == March.Type.Rally).ToList().Count;

            // Go through player reinforcements and check if any is active
            marchesNotAble += Game.Instance.ActiveReinforcements.Count;

            // Go through player starting rally attacks and see if any is active
            marchesNotAble += Game.Instance.StartRallyTimers.Count;

            if (marchesNotAble > 0)
            {
                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.ItemPeaceShield, string.Empty, I2.Loc.ScriptLocalization.ItemPeaceShieldMarchesActive);
                return false;
            }

            // Check if user is wonder king
            bool _isWonderKing = Game.Instance.User.MyWonderTitles.Any(x => x.Value == 1);

            if(_isWonderKing)
            {
                GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.ItemPeaceShield, string.Empty, I2.Loc.ScriptLocalization.ErrorWonderKingCannotShield);
                return false;
            }
        }

        return true;
    }
}
