/*
 * Row that shows one benefit's name and amount in two labels.
 */
using UnityEngine;

public class UIBenefitListing : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel amountLabel;
	
	public void Set(string name, string amount)
	{
		nameLabel.text = name;

		amountLabel.text = amount;
	}
}
