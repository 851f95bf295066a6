/*
 * Holds transforms assigned in the Inspector for the battle UI, its button groups and three level
 * particle effects. It has no logic.
 */
using UnityEngine;

public class Fighting_ui : MonoBehaviour {
	public Transform battle_ui;
	public Transform button_bar;
	public Transform button_hero;
	public Transform button_skill_little;
	public Transform level1_particle;
	public Transform level2_particle;
	public Transform level3_particle;
}
