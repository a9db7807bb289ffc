/*
 * Checks the cosmetics menu and worm cosmetics against scenes built in code. Panel lays out four
 * hat slots and a selector, and the tests read each slot's eligibility and material colours. They
 * then move the content panel under the fixed selector to pick a slot, and check what is saved and
 * worn. The PlayerPrefs "hat" entry links the tests: the selector writes it, and worms and corpses
 * read it. Panel sets "CosmetichatMask" before building, so Mask counts as unlocked.
 */
using UnityEngine;
using Xunit;

public class CosmeticsTests : Play
{
	// A cosmetic prefab, also served by Resources under its name.
	static GameObject Cosmetic(string name, bool available)
	{
		// Host.Resource is called before Host.Prefab, so the name can be looked up later; the
		// worn-hat test spawns Cap and Crown only through this lookup.
		GameObject go = Make(name, typeof(CosmeticItemDescription), typeof(SpriteRenderer));
		go.GetComponent<CosmeticItemDescription>().Name = name;
		go.GetComponent<CosmeticItemDescription>().Available = available;
		Host.Resource(name, go);
		return Host.Prefab(go);
	}

	static CosmeticItemSlot Slot(GameObject panel, GameObject cosmetic, float x)
	{
		// The slot gets a collider so the selector's trigger can meet it, and a renderer whose
		// material colour marks it selected, locked or empty.
		GameObject slot = Level.Make("Slot", panel, typeof(RectTransform), typeof(CosmeticItemSlot), typeof(SpriteRenderer), typeof(BoxCollider2D));
		slot.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 0);
		slot.GetComponent<CosmeticItemSlot>().prefabCosmetic = cosmetic;
		return slot.GetComponent<CosmeticItemSlot>();
	}

	// The menu's hat panel: slots for Cap (available), Crown (locked), Mask (locked but unlocked in the
	// saved progress) and none, 2 apart, and the selector at the origin; one worm with attachment points.
	static CosmeticSelection Panel()
	{
		// This is written before the scene loads, so start-up code reads Mask as unlocked and slot
		// 2 is eligible even though its prefab says unavailable.
		PlayerPrefs.SetInt("CosmetichatMask", 1);
		Scene(1, () => {
			Worm worm = Worms(0, 5)[0];
			worm.AttachmentPointHat = Level.Make("HatPoint", worm.Head);
			worm.AttachmentPointFace = Level.Make("FacePoint", worm.Head);
			GameObject panel = Make("Content", typeof(RectTransform));
			panel.transform.position = new Vector3(10, 0);
			Slot(panel, Cosmetic("Cap", true), 0);
			Slot(panel, Cosmetic("Crown", false), 2);
			Slot(panel, Cosmetic("Mask", false), 4);
			// The slot with no prefab is expected to be ineligible and grey, like a locked one.
			Slot(panel, null, 6);
			GameObject system = Make("CosmeticsSystem", typeof(CosmeticsManager));
			CosmeticSelection selection = Make("Selector", typeof(CosmeticSelection), typeof(BoxCollider2D)).GetComponent<CosmeticSelection>();
			// The selector stays at the origin as a trigger, so the panel's position alone decides
			// which slot overlaps it.
			selection.GetComponent<BoxCollider2D>().isTrigger = true;
			selection.CosmeticsSystem = system;
			selection.contentPanel = panel;
			selection.firstSelection = panel.transform.GetChild(0).gameObject;
		});
		// One step runs start-up code, so slots spawn their cosmetics before the selector is found
		// again by name.
		Host.Step();
		return GameObject.Find("Selector").GetComponent<CosmeticSelection>();
	}

	static CosmeticItemSlot SlotOf(CosmeticSelection selection, int i) { return selection.contentPanel.transform.GetChild(i).GetComponent<CosmeticItemSlot>(); }

	[Fact]
	public void SlotsShowTheirCosmeticAndBlackOutTheLockedOnes()
	{
		CosmeticSelection selection = Panel();
		Assert.Equal("Cap(Clone)", SlotOf(selection, 0).transform.GetChild(0).name);
		Assert.True(SlotOf(selection, 0).isEligible);
		Assert.False(SlotOf(selection, 1).isEligible);
		// A locked slot blacks out its spawned cosmetic and turns its own frame grey.
		Assert.Equal(Color.black, SlotOf(selection, 1).transform.GetChild(0).GetComponent<Renderer>().material.color);
		Assert.Equal(Color.grey, SlotOf(selection, 1).GetComponent<Renderer>().material.color);
		Assert.True(SlotOf(selection, 2).isEligible);
		Assert.False(SlotOf(selection, 3).isEligible);
		Assert.Equal(Color.grey, SlotOf(selection, 3).GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void TheSelectorPicksEligibleSlotsSavesThemAndScrollsToTheSavedOne()
	{
		CosmeticSelection selection = Panel();
		Assert.Same(SlotOf(selection, 0).gameObject, selection.currentSelection);
		Assert.Equal(Color.green, SlotOf(selection, 0).GetComponent<Renderer>().material.color);
		// Slots sit 0, 2, 4 and 6 right of the panel. With the panel at -2, Crown lies under the
		// selector at 0, but it is locked, so the selection stays on Cap.
		selection.contentPanel.transform.position = new Vector3(-2, 0);
		Host.Step();
		Assert.Same(SlotOf(selection, 0).gameObject, selection.currentSelection);
		// At -4, Mask sits at 0 and is taken. It is saved under "hat", Cap goes back to white, and
		// a Mask clone is worn on the hat point.
		selection.contentPanel.transform.position = new Vector3(-4, 0);
		Host.Step();
		Assert.Equal("Mask", PlayerPrefs.GetString("hat"));
		Assert.Equal(Color.white, SlotOf(selection, 0).GetComponent<Renderer>().material.color);
		Assert.Equal("Mask(Clone)", GameObject.Find("HatPoint").transform.GetChild(0).name);

		// Rebuilding the panel reads the saved "Mask", moves the panel's anchored x to 6 and
		// starts with Mask selected.
		selection = Panel();
		Assert.Equal(6, selection.contentPanel.GetComponent<RectTransform>().anchoredPosition.x, 3);
		Assert.Same(SlotOf(selection, 2).gameObject, selection.currentSelection);
		// A saved name with no matching slot must still leave some slot selected.
		PlayerPrefs.SetString("hat", "Gone");
		Assert.NotNull(Panel().currentSelection);
	}

	[Fact]
	public void WormsWearTheSavedChoiceInPlaceOfTheLastOne()
	{
		// Saved before the scene loads, so the worm and the corpse put on Cap at start.
		PlayerPrefs.SetString("hat", "Cap");
		Worm_Dead_Cosmetics dead = null;
		Scene(3, () => {
			Cosmetic("Cap", true);
			Cosmetic("Crown", false);
			Worm worm = Worms(0, 0)[0];
			worm.AttachmentPointHat = Level.Make("HatPoint", worm.Head);
			dead = Make("Corpse", typeof(Worm_Dead_Cosmetics)).GetComponent<Worm_Dead_Cosmetics>();
			dead.AttachmentPointHat = Level.Make("DeadHatPoint", dead.gameObject);
		});
		Host.Step();
		Worm w = GameObject.Find("Head").GetComponent<Worm>();
		Assert.Equal("Cap(Clone)", w.Hat.name);
		Assert.Same(w.AttachmentPointHat.transform, w.Hat.transform.parent);
		Assert.Equal("Cap(Clone)", dead.Hat.name);
		PlayerPrefs.SetString("hat", "Crown");
		// After the saved choice changes, UpdateCosmetics and a step must replace the old hat, not
		// add to it. The hat point ends up with one child, the Crown clone, even though Crown is
		// locked in the menu.
		w.UpdateCosmetics();
		Host.Step();
		Assert.Equal(1, w.AttachmentPointHat.transform.childCount);
		Assert.Equal("Crown(Clone)", w.Hat.name);
	}
}
