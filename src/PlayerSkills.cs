/*
 * Evolve looks up the named attack and health panels and sets their child bars named prefix plus 1
 * to 10. The first N bars get the enable sprite and the rest get disable, where N is the selected
 * player's stat.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lights as many attack and health bars as the selected player's skills.
/// </summary>
public class PlayerSkills : MonoBehaviour
{
	public void Evolve()
	{
		ReferenceScript references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		SetBars("AttackBarPanel", "WolfAttackbar_", Constants.PLAYER_ATTACK[UserPrefs.playerID], references);
		SetBars("HealthBarPanel", "WolfHealthbar_", Constants.PLAYER_HEALTH[UserPrefs.playerID], references);
	}

	void SetBars(string panel, string bar, int lit, ReferenceScript references)
	{
		Transform panelTransform = GameObject.Find(panel).transform;
		// With attack 6, bars 1 to 6 get enable and 7 to 10 get disable; a stat of 10 or more
		// lights all ten.
		for (int i = 1; i <= 10; i++)
			panelTransform.Find(bar + i).GetComponent<Image>().sprite = references.GetSprite(i <= lit ? "enable" : "disable");
	}
}
