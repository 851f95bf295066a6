/*
 * Builds a one-second floating combat label out of sprite prefabs under anchor when the object
 * starts. The type picks the colour, an optional crit or block badge or a dodge sprite, and the
 * animation clip played on anchor. Each character of text becomes one quad that shows its own cell
 * of a digit texture strip. Start reads type and text only once, so both must be set before it
 * runs. After that, Update moves the object along world z and destroys it when its lifetime runs
 * out.
 */
using UnityEngine;

public class FloatText : MonoBehaviour {
	public enum eType {
		None = -1,

		// 我方角色受到攻擊傷害
		WeHurt = 0,

		// 我方角色受到攻擊傷害 (暴擊)
		WeCrit,

		// 我方角色 閃躲
		WeDodge,

		// 我方角色 格檔
		WeBlock,

		// 我方角色 治療
		WeHeal,

		// 我方角色受到技能傷害
		WeSkillHurt,

		// 我方角色受到技能傷害 (暴擊)
		WeSkillCrit,

		// 我方角色 閃躲
		WeSkillDodge,

		// 我方角色 格檔
		WeSkillBlock,

		// 我方角色 中毒
		WePoisoning,

		// 敵人受到攻擊傷害 = 50
		EnemyHurt = 50,

		// 敵人受到攻擊傷害 (暴擊)
		EnemyCrit,

		// 敵人 閃躲
		EnemyDodge,

		// 敵人 格檔
		EnemyBlock,

		// 敵人 治療
		EnemyHeal,

		// 敵人受到技能傷害
		EnemySkillHurt,

		// 敵人受到技能傷害 (暴擊)
		EnemySkillCrit,

		// 敵人 閃躲
		EnemySkillDodge,

		// 敵人 格檔
		EnemySkillBlock,

		// 敵人 中毒
		EnemyPoisoning,

		// Names Actor also uses: a flee is a dodge, and a skill heal shows as a heal.
		WeFlee = WeDodge,
		EnemyFlee = EnemyDodge,
		WeSkillHeal = WeHeal,
		EnemySkillHeal = EnemyHeal,
	}

	/// <summary>
	/// The texture strip is split into charset.Length equal cells in this order. A character's
	/// index becomes its horizontal texture offset: '1' gives 1/12, and '+' gives 10/12.
	/// </summary>
	private const string charset = "0123456789+-";
	/// <summary>
	/// Lifetime in seconds. Update destroys the object once the elapsed time t reaches this value.
	/// </summary>
	private const float total = 1f;
	
	/// <summary>
	/// Every defined value except None is 0 or higher. None therefore gets the 1.3 scale, the
	/// default red colour and no animation.
	/// </summary>
	public eType type = eType.None;
	public Transform anchor;
	public Transform anchor_root;
	public GameObject charsPrefab;
	public GameObject blockPrefab;
	public GameObject critPrefab;
	public GameObject dodgePrefab;
	/// <summary>
	/// The characters that are drawn. Dodge types clear it in Start, so they show only the dodge
	/// sprite.
	/// </summary>
	public string text;
	private float t;

	private Color white = Color.white;
	private Color green = new Color (0, 1, 0);
	private Color red = Color.red;
	private Color yellow = new Color (1, 0.8627451f, 0);
	private Color purple = new Color (0.3529412f, 0, 1);

	private void Start()
	{
		Color c = Color.red;
		// Example: WeHurt (0) and EnemyHurt (50) both pass the check and get 2x scale, while None
		// (-1) gets 1.3x.
		Vector3 s = ((int)type >= (int)eType.WeHurt) ? new Vector3(2f, 2f, 1f) : new Vector3(1.3f, 1.3f, 1f);

		// The alias names (WeSkillHeal, EnemyFlee and the others) share values with the cases
		// listed here, so they get the same colour. Any type not listed keeps red.
		switch (type)
		{
		case eType.WeHeal:
		case eType.EnemyHeal:
			c = green;
			break;
		case eType.WeSkillHurt:
		case eType.WeSkillCrit:
		case eType.WeSkillDodge:
		case eType.WeSkillBlock:
		case eType.EnemySkillHurt:
		case eType.EnemySkillCrit:
		case eType.EnemySkillDodge:
		case eType.EnemySkillBlock:
			c = yellow;
			break;
		case eType.WeHurt:
		case eType.WeCrit:
		case eType.WeDodge:
		case eType.WeBlock:
			c = red;
			break;
		case eType.EnemyHurt:
		case eType.EnemyCrit:
		case eType.EnemyDodge:
		case eType.EnemyBlock:
			c = white;
			break;
		case eType.WePoisoning:
		case eType.EnemyPoisoning:
			c = purple;
			break;
		}
		
		// The width comes from the prefab renderer's world bounds. Layout below uses it with a
		// fixed 0.1 overlap between neighbouring sprites.
		float charWidth = GetWidth(charsPrefab);
		GameObject dodgeCharsPrefab = null;
		
		// Dodge types swap the digits for the dodge sprite. Block and crit types add a badge above
		// the row. Its y is half the digit height plus half the badge height, minus 0.2 for block
		// or 0.1 for crit, so the badge overlaps the row's top edge.
		switch (type)
		{
		case eType.WeDodge:
		case eType.WeSkillDodge:
		case eType.EnemyDodge:
		case eType.EnemySkillDodge:
			{
				dodgeCharsPrefab = dodgePrefab;
				text = string.Empty;
			}
			break;
		case eType.WeBlock:
		case eType.WeSkillBlock:
		case eType.EnemyBlock:
		case eType.EnemySkillBlock:
			{
				float y = 0f + GetHeight(charsPrefab) * 0.5f + GetHeight(blockPrefab) * 0.5f - 0.2f;
				GameObject blockGo = Instantiate(anchor, blockPrefab, 0f, y, -0.1f);
				blockGo.renderer.material.color = c;
			}
			break;
		case eType.WeCrit:
		case eType.WeSkillCrit:
		case eType.EnemyCrit:
		case eType.EnemySkillCrit:
			{
				float y = 0f + GetHeight(charsPrefab) * 0.5f + GetHeight(critPrefab) * 0.5f - 0.1f;
				GameObject critGo = Instantiate(anchor, critPrefab, 0f, y, -0.1f);
                critGo.renderer.material.color = c;
			}
			break;
		}
		
		float dodgeWidth = dodgeCharsPrefab == null ? 0f : GetWidth(dodgeCharsPrefab);
		// The row is centred on anchor. Example: 3 characters 0.5 wide with no dodge sprite give
		// 1.5 - 0.2 = 1.3, so tx starts at -0.65.
		float textWidth = dodgeWidth + text.Length * charWidth - (text.Length - 1) * 0.1f;
		float tx = 0f - textWidth * 0.5f;
		float tz = 0f;
		
		// The dodge sprite is placed by its centre, and the cursor then moves past it. tz steps by
		// 0.1 so every sprite after it sits at a different depth.
		if (dodgeCharsPrefab != null) {
			GameObject go = Instantiate(anchor, dodgeCharsPrefab, tx + dodgeWidth * 0.5f, 0f, tz);
			go.renderer.material.color = c;
			tx += dodgeWidth;
			tz += 0.1f;
		}
		
		// Each quad is centred at the cursor. The cursor then advances by the character width
		// minus 0.1, so neighbours overlap, and the 0.1 z step keeps the overlapping quads at
		// distinct depths.
		for (int i = 0; i < text.Length; i++)
		{
			GameObject go = Instantiate(anchor, charsPrefab, tx + charWidth * 0.5f, 0f, tz);
			// GetTextIndex returns -1 for a character that is not in charset, which gives an
			// offset of -1/12.
			go.renderer.material.mainTextureOffset = new Vector2(GetTextIndex(text[i]) * (1f / charset.Length), 1f);
			go.renderer.material.mainTextureScale = new Vector2(1f / charset.Length, 1f);
			go.renderer.material.color = c;
			tx += charWidth - 0.1f;
			tz += 0.1f;
		}

		// The scale is applied to anchor_root after all children exist, so it scales the whole
		// label together.
		anchor_root.localScale = s;

		// Our-side types play the "_hurt" clip variants and enemy types play the plain ones. Both
		// heal types share "heal".
		switch (type)
		{
		case eType.WeCrit:
		case eType.WeSkillCrit:
			anchor.animation.Play("critical_hurt");
			break;
		case eType.EnemyCrit:
		case eType.EnemySkillCrit:
			anchor.animation.Play("critical");
			break;
		case eType.WeHurt:
		case eType.WeSkillHurt:
			anchor.animation.Play("hurt");
			break;
		case eType.EnemyHurt:
		case eType.EnemySkillHurt:
			anchor.animation.Play("normal");
			break;
		case eType.WeDodge:
		case eType.WeSkillDodge:
			anchor.animation.Play("dodge_hurt");
			break;
		case eType.EnemyDodge:
		case eType.EnemySkillDodge:
			anchor.animation.Play("dodge");
			break;
		case eType.WeBlock:
		case eType.WeSkillBlock:
			anchor.animation.Play("block_hurt");
			break;
		case eType.EnemyBlock:
		case eType.EnemySkillBlock:
			anchor.animation.Play("block");
			break;
		case eType.WeHeal:
		case eType.EnemyHeal:
			anchor.animation.Play("heal");
			break;
		case eType.WePoisoning:
			anchor.animation.Play("dot_hurt");
			break;
		case eType.EnemyPoisoning:
			anchor.animation.Play("dot");
			break;
		}
	}
	
	/// <summary>
	/// Time accumulates per frame. Until the lifetime ends, the label rises 0.1 world units per
	/// second along z, about 0.1 in total.
	/// </summary>
	private void Update()
	{
		t += Time.deltaTime;

		if (t >= total)
		{
			Destroy(this.gameObject);
		}
		else
		{
			this.transform.position = this.transform.position + new Vector3(0f, 0f, 0.1f * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Sets the parent before localPosition, so x, y and z are offsets from parent rather than
	/// world coordinates.
	/// </summary>
	private GameObject Instantiate(Transform parent, GameObject prefab, float x, float y = 0, float z = 0)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	
	private static float GetWidth(GameObject go)
	{
		return go.renderer.bounds.size.x;
	}
	
	private static float GetHeight(GameObject go)
	{
		return go.renderer.bounds.size.y;
	}

	/// <summary>
	/// Linear search through charset. It returns -1 when c is not found.
	/// </summary>
	private static int GetTextIndex(char c)
	{
		for (int i = 0; i < charset.Length; i++)
		{
			if (charset[i] == c)
			{
				return i;
			}
		}
		
		return -1;
	}
}
