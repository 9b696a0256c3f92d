/*
 * Runs a special-offer popup. It picks which of several deal panels to show from stage counters
 * and purchase flags kept in PlayerPrefs and SaveData. When the popup is closed, it advances those
 * counters, restarts offer countdowns and unloads the popup's scene. It also handles the in-app
 * purchase buttons on the panels. Two tracks share the panels: a regular track keyed by
 * PlayerPrefs "specialdealoffercloseonce" (deal1–deal4), and a seasonal track, used while SaveData
 * "showchristmasdeal" is 1, keyed by "specialdealoffercloseoncechristmas" (deal5–deal10). Start
 * chooses a panel for the current stage; specialDealPopupClick maps a stage that
 * specialDealPopupClose has already advanced back to its panel; each purchase method asks the
 * Prime31 IAP layer for a non-consumable product and, on success, grants its reward once, guarded
 * by a persisted flag that the panel selection also reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31;
public class SpecialDeal : MonoBehaviour
{

	/// <summary>
	/// Set in Awake; when more than one instance awakens, the last one assigned is what this field
	/// holds.
	/// </summary>
	public static SpecialDeal instance;
	/// <summary>
	/// deal1–deal10 are the top-level panels that the selection code switches so one is on. deal21
	/// and deal22 are turned on with deal2 when exactly one of the starter and best-deal packs is
	/// owned. deal81/deal82, deal91/deal92 and deal101/deal102 are variant pairs under deal8, deal9
	/// and deal10. When one product of a pair is owned, the other variant is shown and moved to its
	/// parent's origin. storewaitPopUp covers a pending purchase, and youPurchasedNoAdsPopup
	/// confirms a grant.
	/// </summary>
	public GameObject deal1,deal2, deal3, deal4,deal5,deal6,deal7,deal8,deal81,deal82,deal9,deal91,deal92,deal10,deal101,deal102,deal21,deal22,storewaitPopUp,youReceivedGemsPopup,youPurchasedNoAdsPopup;
	/// <summary>
	/// Set to the gem amount just granted, for example "550" after the starter pack; purchases that
	/// grant no gems leave it unchanged.
	/// </summary>
	public Text receivedCoinsText;
	/// <summary>
	/// Hidden as soon as a purchase grant has been applied.
	/// </summary>
	public GameObject storePanel;
	/// <summary>
	/// Filled with the name of the pack just bought, shown inside youPurchasedNoAdsPopup.
	/// </summary>
	public Text purchaseText;
	/// <summary>
	/// Unity calls Awake on the objects of a loaded scene before any of their Start methods, so
	/// instance is assigned before other scripts' Start code in the same load can read it.
	/// </summary>
	void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// Chooses the visible panel when the popup opens, from the stored stage of the active track
	/// and the purchase flags. It may first delegate to specialDealPopupClick, then registers with
	/// UIManager, and runs its own selection only behind the "specialdealoffer" gate.
	/// </summary>
	void Start ()
	{
		// A 1 in either PlayerPrefs one-time flag shows the panel through specialDealPopupClick
		// first; the two checks are independent, so both can run, and the selection below can
		// still replace the panel they chose.
		if (PlayerPrefs.GetInt ("specialdealofferonetime") == 1) {
			
			print ("special offer 1--------------------------------------------------------------------------------");
			specialDealPopupClick ();
		}
		if (PlayerPrefs.GetInt ("specialdealofferonetimechristmas") == 1) {
			
			print ("special offer 2--------------------------------------------------------------------------------");
			specialDealPopupClick ();
		}
		// UIManager is optional here; when it exists it is handed this popup's GameObject,
		// otherwise the assignment is skipped.
		if (UIManager.instance != null) {
			
			UIManager.instance.specialDeal = this.gameObject;
		}
		// Diagnostic logs only; nothing read here feeds a branch.
		Debug.Log ("specialdealofferonetime : " + PlayerPrefs.GetInt ("specialdealofferonetime"));
		Debug.Log ("specialdealoffer : " + SaveData.instance.GetInt ("specialdealoffer"));
		// The selection below runs only when SaveData "specialdealoffer" is at least 2 and both
		// one-time flags are 0 in SaveData. Example: a value of 1 skips it entirely and the panels
		// keep the state the scene or the calls above gave them; 2 with both flags at 0 proceeds.
		if (SaveData.instance.GetInt ("specialdealoffer") >= 2&&SaveData.instance.GetInt ("specialdealofferonetime")==0&& SaveData.instance.GetInt ("specialdealofferonetimechristmas")==0 ) {

		// Seasonal track; each block below switches all of deal1–deal10 so that only its chosen
		// panel stays on.
		if (SaveData.instance.GetInt ("showchristmasdeal") == 1) {
			// Stages 0, 1 and 2 map straight to deal5, deal6 and deal7 without looking at any
			// purchase flag.
			if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 0) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (false);
				deal5.SetActive (true);
				deal6.SetActive (false);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 1) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (false);
				deal5.SetActive (false);
				deal6.SetActive (true);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 2) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (false);
				deal5.SetActive (false);
				deal6.SetActive (false);
				deal7.SetActive (true);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 3) {
				// From stage 3 the purchase flags take over. If both boostersampling and
				// heartforever are owned, the code moves on to the deal9 choice. If only one is
				// owned, deal8 is shown with the other variant. If neither is owned, deal8 is
				// shown as authored. Example: boostersampling 1 and heartforever 0 shows deal8
				// with deal82 on and deal81 off.
				if (SaveData.instance.GetInt ("boostersampling") == 1 && SaveData.instance.GetInt ("heartforever") == 1) {
					// Same pattern one level down: with evedeal and premiumchristmasdeal both
					// owned it moves on to the deal10 choice, otherwise deal9 is shown.
					if (SaveData.instance.GetInt ("evedeal") == 1 && SaveData.instance.GetInt ("premiumchristmasdeal") == 1) {
						// Every seasonal product is owned, so nothing is left to offer. The season
						// flag and its one-time flag are cleared before calling
						// specialDealPopupClose; seeing showchristmasdeal now 0, it runs its
						// regular-track branch and unloads the scene.
						if (SaveData.instance.GetInt ("bestgemsdeal") == 1 && SaveData.instance.GetInt ("gemsunlimitedheart") == 1) {
							SaveData.instance.SetInt ("showchristmasdeal", 0);
							SaveData.instance.SetInt ("specialdealofferonetimechristmas", 0);
							specialDealPopupClose ();
						}
						else if(SaveData.instance.GetInt ("bestgemsdeal") == 1)
						{
							deal1.SetActive (false);
							deal2.SetActive (false);
							deal3.SetActive (false);
							deal4.SetActive (false);
							deal5.SetActive (false);
							deal6.SetActive (false);
							deal7.SetActive (false);
							deal8.SetActive (false);
							deal9.SetActive (false);
							deal10.SetActive (true);
							deal101.SetActive (false);
							deal102.SetActive (true);
							// The remaining variant is placed at local (0,0,0), its parent's
							// origin, because its sibling is hidden.
							deal102.transform.localPosition = new Vector3 (0, 0, 0);

						}
						else if(SaveData.instance.GetInt ("gemsunlimitedheart") == 1)
						{
							deal1.SetActive (false);
							deal2.SetActive (false);
							deal3.SetActive (false);
							deal4.SetActive (false);
							deal5.SetActive (false);
							deal6.SetActive (false);
							deal7.SetActive (false);
							deal8.SetActive (false);
							deal9.SetActive (false);
							deal10.SetActive (true);
							deal101.SetActive (true);
							deal102.SetActive (false);
							deal101.transform.localPosition = new Vector3 (0, 0, 0);

						}
						else {
							// Neither gems product owned: deal10 is shown and its two variants
							// keep whatever state they already had.
							deal1.SetActive (false);
							deal2.SetActive (false);
							deal3.SetActive (false);
							deal4.SetActive (false);
							deal5.SetActive (false);
							deal6.SetActive (false);
							deal7.SetActive (false);
							deal8.SetActive (false);
							deal9.SetActive (false);
							deal10.SetActive (true);
						}
					} else if (SaveData.instance.GetInt ("evedeal") == 1) {
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (true);
						deal10.SetActive (false);
						deal91.SetActive (false);
						deal92.SetActive (true);
						deal92.transform.localPosition = new Vector3 (0, 0, 0);
					}else if (SaveData.instance.GetInt ("premiumchristmasdeal") == 1) {
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (true);
						deal10.SetActive (false);
						deal91.SetActive (true);
						deal92.SetActive (false);
						deal91.transform.localPosition = new Vector3 (0, 0, 0);
					} else {
						// Neither eve nor premium owned: deal9 is shown with its variants
						// untouched.
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (true);
						deal10.SetActive (false);
					}
				} else if (SaveData.instance.GetInt ("boostersampling") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (true);
					deal9.SetActive (false);
					deal10.SetActive (false);
					deal81.SetActive (false);
					deal82.SetActive (true);
					deal82.transform.localPosition = new Vector3 (0, 0, 0);

				} else if (SaveData.instance.GetInt ("heartforever") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (true);
					deal9.SetActive (false);
					deal10.SetActive (false);
					deal81.SetActive (true);
					deal82.SetActive (false);
					deal81.transform.localPosition = new Vector3 (0, 0, 0);
				} else {
					// Neither booster nor heart product owned: deal8 is shown with deal81 and
					// deal82 untouched.
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (true);
					deal9.SetActive (false);
					deal10.SetActive (false);
				}
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 4) {
				if (SaveData.instance.GetInt ("evedeal") == 1 && SaveData.instance.GetInt ("premiumchristmasdeal") == 1) {
					if (SaveData.instance.GetInt ("bestgemsdeal") == 1 && SaveData.instance.GetInt ("gemsunlimitedheart") == 1) {
						SaveData.instance.SetInt ("showchristmasdeal", 0);
						SaveData.instance.SetInt ("specialdealofferonetimechristmas", 0);
						specialDealPopupClose ();
					}
					else if(SaveData.instance.GetInt ("bestgemsdeal") == 1)
					{
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (false);
						deal10.SetActive (true);
						deal101.SetActive (false);
						deal102.SetActive (true);
						deal102.transform.localPosition = new Vector3 (0, 0, 0);

					}
					else if(SaveData.instance.GetInt ("gemsunlimitedheart") == 1)
					{
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (false);
						deal10.SetActive (true);
						deal101.SetActive (true);
						deal102.SetActive (false);
						deal101.transform.localPosition = new Vector3 (0, 0, 0);

					}
					else {
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (false);
						deal10.SetActive (true);
					}
				} else if (SaveData.instance.GetInt ("evedeal") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (true);
					deal10.SetActive (false);
					deal91.SetActive (false);
					deal92.SetActive (true);
					deal92.transform.localPosition = new Vector3 (0, 0, 0);
				}else if (SaveData.instance.GetInt ("premiumchristmasdeal") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (true);
					deal10.SetActive (false);
					deal91.SetActive (true);
					deal92.SetActive (false);
					deal91.transform.localPosition = new Vector3 (0, 0, 0);
				} else {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (true);
					deal10.SetActive (false);
				}
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 5) {
				if (SaveData.instance.GetInt ("bestgemsdeal") == 1 && SaveData.instance.GetInt ("gemsunlimitedheart") == 1) {
					SaveData.instance.SetInt ("showchristmasdeal", 0);
					SaveData.instance.SetInt ("specialdealofferonetimechristmas", 0);
					specialDealPopupClose ();
				}
				else if(SaveData.instance.GetInt ("bestgemsdeal") == 1)
				{
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (true);
					deal101.SetActive (false);
					deal102.SetActive (true);
					deal102.transform.localPosition = new Vector3 (0, 0, 0);

				}
				else if(SaveData.instance.GetInt ("gemsunlimitedheart") == 1)
				{
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (true);
					deal101.SetActive (true);
					deal102.SetActive (false);
					deal101.transform.localPosition = new Vector3 (0, 0, 0);

				}
				else {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (true);
				}
			}
		} else {
			// Regular track, taken whenever showchristmasdeal is not 1; its stage is read from
			// PlayerPrefs. Stage 0 shows deal1.
			if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 0) {
				deal1.SetActive (true);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (false);
				deal5.SetActive (false);
				deal6.SetActive (false);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);

			} else if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 1) {
				deal1.SetActive (false);
				// Stage 1: with both bestdealBrought and starterpackBrought set, deal3 is shown.
				// With only one set, deal2 is shown with deal21 and deal22 switched on. With
				// neither set, deal2 is shown and those two are left as they were.
				if (PlayerPrefs.GetInt ("bestdealBrought") == 1 &&
				   PlayerPrefs.GetInt ("starterpackBrought") == 1) {
					deal2.SetActive (false);
					deal3.SetActive (true);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (false);
				} else if (PlayerPrefs.GetInt ("bestdealBrought") == 1) {
					deal2.SetActive (true);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal21.SetActive (true);
					deal22.SetActive (true);

					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (false);
				} else if (PlayerPrefs.GetInt ("starterpackBrought") == 1) {
					deal2.SetActive (true);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal21.SetActive (true);
					deal22.SetActive (true);

					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (false);
				} else {
					deal2.SetActive (true);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (false);
				}

			} else if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 2) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (true);
				deal4.SetActive (false);
				deal5.SetActive (false);
				deal6.SetActive (false);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);

			} else if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 3) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (true);
				deal5.SetActive (false);
				deal6.SetActive (false);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);
			}
		}
	}
	}
	/// <summary>
	/// Shows the panel for a stage that specialDealPopupClose has already advanced. Every stage
	/// here sits one above the stage Start uses for the same panel: regular 1→deal1 where Start has
	/// 0→deal1, seasonal 1→deal5 where Start has 0→deal5. Unlike Start, it has no
	/// "specialdealoffer" gate.
	/// </summary>
	public void specialDealPopupClick()
	{	print ("special deal clicked");
		// Same seasonal/regular split as Start, keyed on SaveData "showchristmasdeal".
		if (SaveData.instance.GetInt ("showchristmasdeal") == 1) {
			// Seasonal stages 1, 2 and 3 map straight to deal5, deal6 and deal7; stage 0 matches
			// no branch, so the panels stay as they are.
			if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 1) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (false);
				deal5.SetActive (true);
				deal6.SetActive (false);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 2) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (false);
				deal5.SetActive (false);
				deal6.SetActive (true);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 3) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (false);
				deal5.SetActive (false);
				deal6.SetActive (false);
				deal7.SetActive (true);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 4) {
				if (SaveData.instance.GetInt ("boostersampling") == 1 && SaveData.instance.GetInt ("heartforever") == 1) {
					if (SaveData.instance.GetInt ("evedeal") == 1 && SaveData.instance.GetInt ("premiumchristmasdeal") == 1) {
						// All seasonal products owned: the season flag and one-time flag are
						// cleared, but no close is called and no panel is switched in this path.
						if(SaveData.instance.GetInt ("bestgemsdeal") == 1 && SaveData.instance.GetInt ("gemsunlimitedheart") == 1)
						{
							SaveData.instance.SetInt ("showchristmasdeal", 0);
							SaveData.instance.SetInt ("specialdealofferonetimechristmas", 0);
						}else if(SaveData.instance.GetInt ("bestgemsdeal") == 1)
						{
							deal1.SetActive (false);
							deal2.SetActive (false);
							deal3.SetActive (false);
							deal4.SetActive (false);
							deal5.SetActive (false);
							deal6.SetActive (false);
							deal7.SetActive (false);
							deal8.SetActive (false);
							deal9.SetActive (false);
							deal10.SetActive (true);
							deal101.SetActive (false);
							deal102.SetActive (true);
							deal102.transform.localPosition = new Vector3 (0, 0, 0);

						}
						else if(SaveData.instance.GetInt ("gemsunlimitedheart") == 1)
						{
							deal1.SetActive (false);
							deal2.SetActive (false);
							deal3.SetActive (false);
							deal4.SetActive (false);
							deal5.SetActive (false);
							deal6.SetActive (false);
							deal7.SetActive (false);
							deal8.SetActive (false);
							deal9.SetActive (false);
							deal10.SetActive (true);
							deal101.SetActive (true);
							deal102.SetActive (false);
							deal101.transform.localPosition = new Vector3 (0, 0, 0);

						}
					else {
							deal1.SetActive (false);
							deal2.SetActive (false);
							deal3.SetActive (false);
							deal4.SetActive (false);
							deal5.SetActive (false);
							deal6.SetActive (false);
							deal7.SetActive (false);
							deal8.SetActive (false);
							deal9.SetActive (false);
							deal10.SetActive (true);
						}
					} else if (SaveData.instance.GetInt ("evedeal") == 1) {
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (true);
						deal10.SetActive (false);
						deal91.SetActive (false);
						deal92.SetActive (true);
						deal92.transform.localPosition = new Vector3 (0, 0, 0);
					}
				else if (SaveData.instance.GetInt ("premiumchristmasdeal") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (true);
					deal10.SetActive (false);
					deal91.SetActive (true);
					deal92.SetActive (false);
					deal91.transform.localPosition = new Vector3 (0, 0, 0);
				} else {
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (true);
						deal10.SetActive (false);
					}
				} else if (SaveData.instance.GetInt ("boostersampling") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (true);
					deal9.SetActive (false);
					deal10.SetActive (false);
					deal81.SetActive (false);
					deal82.SetActive (true);
					deal82.transform.localPosition = new Vector3 (0, 0, 0);

				} else if (SaveData.instance.GetInt ("heartforever") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (true);
					deal9.SetActive (false);
					deal10.SetActive (false);
					deal81.SetActive (true);
					deal82.SetActive (false);
					deal81.transform.localPosition = new Vector3 (0, 0, 0);
				} else {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (true);
					deal9.SetActive (false);
					deal10.SetActive (false);
				}
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 5) {
				if (SaveData.instance.GetInt ("evedeal") == 1 && SaveData.instance.GetInt ("premiumchristmasdeal") == 1) {
					if (SaveData.instance.GetInt ("bestgemsdeal") == 1 && SaveData.instance.GetInt ("gemsunlimitedheart") == 1) {
						SaveData.instance.SetInt ("showchristmasdeal", 0);
						SaveData.instance.SetInt ("specialdealofferonetimechristmas", 0);
					}
					else if(SaveData.instance.GetInt ("bestgemsdeal") == 1)
					{
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (false);
						deal10.SetActive (true);
						deal101.SetActive (false);
						deal102.SetActive (true);
						deal102.transform.localPosition = new Vector3 (0, 0, 0);

					}
					else if(SaveData.instance.GetInt ("gemsunlimitedheart") == 1)
					{
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (false);
						deal10.SetActive (true);
						deal101.SetActive (true);
						deal102.SetActive (false);
						deal101.transform.localPosition = new Vector3 (0, 0, 0);

					}
					else {
						deal1.SetActive (false);
						deal2.SetActive (false);
						deal3.SetActive (false);
						deal4.SetActive (false);
						deal5.SetActive (false);
						deal6.SetActive (false);
						deal7.SetActive (false);
						deal8.SetActive (false);
						deal9.SetActive (false);
						deal10.SetActive (true);
					}
				} else if (SaveData.instance.GetInt ("evedeal") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (true);
					deal10.SetActive (false);
					deal91.SetActive (false);
					deal92.SetActive (true);
					deal92.transform.localPosition = new Vector3 (0, 0, 0);
				}else if (SaveData.instance.GetInt ("premiumchristmasdeal") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (true);
					deal10.SetActive (false);
					deal91.SetActive (true);
					deal92.SetActive (false);
					deal91.transform.localPosition = new Vector3 (0, 0, 0);
				} else {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (true);
					deal10.SetActive (false);
				}
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 6) {
				if (SaveData.instance.GetInt ("bestgemsdeal") == 1 && SaveData.instance.GetInt ("gemsunlimitedheart") == 1) {
					SaveData.instance.SetInt ("showchristmasdeal", 0);
					SaveData.instance.SetInt ("specialdealofferonetimechristmas", 0);
				} else if (SaveData.instance.GetInt ("bestgemsdeal") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (true);
					deal101.SetActive (false);
					deal102.SetActive (true);
					deal102.transform.localPosition = new Vector3 (0, 0, 0);

				} else if (SaveData.instance.GetInt ("gemsunlimitedheart") == 1) {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (true);
					deal101.SetActive (true);
					deal102.SetActive (false);
					deal101.transform.localPosition = new Vector3 (0, 0, 0);

				} else {
					deal1.SetActive (false);
					deal2.SetActive (false);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (true);
				}
			}
		} else {
			// Regular stages are shifted by one as well: 1→deal1, 2→deal2 or deal3 by purchase,
			// 3→deal3, 4→deal4, and stage 0 changes nothing.
			if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 1) {
				deal1.SetActive (true);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (false);
				deal5.SetActive (false);
				deal6.SetActive (false);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);

			} else if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 2) {
				// Same purchase rule as Start's stage 1: both packs owned shows deal3, one owned
				// shows deal2 with deal21 and deal22 on, none shows deal2 alone.
				deal1.SetActive (false);
				if (PlayerPrefs.GetInt ("bestdealBrought") == 1 &&
				   PlayerPrefs.GetInt ("starterpackBrought") == 1) {
					deal2.SetActive (false);
					deal3.SetActive (true);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (false);
				} else if (PlayerPrefs.GetInt ("bestdealBrought") == 1) {
					deal2.SetActive (true);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal21.SetActive (true);
					deal22.SetActive (true);

					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (false);
				} else if (PlayerPrefs.GetInt ("starterpackBrought") == 1) {
					deal2.SetActive (true);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal21.SetActive (true);
					deal22.SetActive (true);

					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (false);
				} else {
					deal2.SetActive (true);
					deal3.SetActive (false);
					deal4.SetActive (false);
					deal5.SetActive (false);
					deal6.SetActive (false);
					deal7.SetActive (false);
					deal8.SetActive (false);
					deal9.SetActive (false);
					deal10.SetActive (false);
				}

			} else if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 3) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (true);
				deal4.SetActive (false);
				deal5.SetActive (false);
				deal6.SetActive (false);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);

			} else if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 4) {
				deal1.SetActive (false);
				deal2.SetActive (false);
				deal3.SetActive (false);
				deal4.SetActive (true);
				deal5.SetActive (false);
				deal6.SetActive (false);
				deal7.SetActive (false);
				deal8.SetActive (false);
				deal9.SetActive (false);
				deal10.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Runs when the popup is dismissed. It advances the active track's stage based on which panel
	/// is active, restarts the matching countdown and stores its start time, then always unloads
	/// the "SpecialDeal" scene. The branches that fire dereference UIManager.instance and the
	/// CountDownTimerRoom2/3/4 instances without a null check, so those must exist. Except for each
	/// track's first close, a stage only moves once its stored timer is 0 or below; otherwise
	/// nothing is written and the scene is still unloaded.
	/// </summary>
	public void specialDealPopupClose()
	{
		// Logs only; these reads do not steer the branches.
		Debug.Log ("specialdealoffercloseonce : " + PlayerPrefs.GetInt ("specialdealoffercloseonce"));
		Debug.Log ("specialfoodtimer : " + PlayerPrefs.GetInt ("specialfoodtimer"));
		Debug.Log ("specialtwofoodtimer : " + PlayerPrefs.GetInt ("specialtwofoodtimer"));
		// Seasonal timer state lives in SaveData under "specialtwofoodtimerchristmas" with a
		// timestamp string, and CountDownTimerRoom4 runs the live countdown.
		if (SaveData.instance.GetInt ("showchristmasdeal") == 1) {
			// First seasonal close: there is no timer check. The countdown value 86400 is written
			// both to the live timer and to SaveData. The start time is stored as
			// DateTime.Now.ToBinary() text, which DateTime.FromBinary can turn back into the same
			// DateTime. The stage becomes 1 and the one-time flag 1.
			if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 0) {
				UIManager.instance.dealsButton.SetActive (true);
				// counterValue is written before activatetimer is set, so the timer starts
				// counting from the fresh value rather than an old one.
				CountDownTimerRoom4.instance.counterValue = 86400;
				CountDownTimerRoom4.instance.activatetimer = true;
				SaveData.instance.SetInt ("specialtwofoodtimerchristmas", 86400);
				SaveData.instance.SetString ("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary ().ToString ());
				SaveData.instance.SetInt ("dealOncechristmas", 0);
				SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 1);
				SaveData.instance.SetInt ("dealpopupclosechristmas", 1);

				SaveData.instance.SetInt ("specialdealofferonetimechristmas", 1);
				print ("Starting .............................................");
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 1 && SaveData.instance.GetInt ("specialtwofoodtimerchristmas") <= 0) {
				print ("Starting .............................................1");
				UIManager.instance.dealsButton.SetActive (true);
				CountDownTimerRoom4.instance.counterValue = 86400;
				CountDownTimerRoom4.instance.activatetimer = true;
				SaveData.instance.SetInt ("specialtwofoodtimerchristmas", 86400);
				SaveData.instance.SetString ("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary ().ToString ());
				SaveData.instance.SetInt ("dealOncechristmas", 0);
				SaveData.instance.SetInt ("dealpopupclosechristmas", 1);

				SaveData.instance.SetInt ("specialdealofferonetimechristmas", 1);
				// The next stage comes from whichever panel is active. The checks run in order
				// without else, so if several panels were active the last match would decide.
				// Example: at stage 1 with deal6 active, the stage becomes 2, so Start next shows
				// deal7 and specialDealPopupClick maps 2 back to deal6.
				if (deal6.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 2);
				}
				if (deal7.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 3);
				}
				if (deal8.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 4);
				}
				if (deal9.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 5);
				}
				if (deal10.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 6);
				}
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 2 && SaveData.instance.GetInt ("specialtwofoodtimerchristmas") <= 0) {
				print ("Starting .............................................2");
				UIManager.instance.dealsButton.SetActive (true);
				CountDownTimerRoom4.instance.counterValue = 86400;
				CountDownTimerRoom4.instance.activatetimer = true;
				SaveData.instance.SetInt ("specialtwofoodtimerchristmas", 86400);
				SaveData.instance.SetString ("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary ().ToString ());
				SaveData.instance.SetInt ("dealOncechristmas", 0);
				SaveData.instance.SetInt ("dealpopupclosechristmas", 1);

				SaveData.instance.SetInt ("specialdealofferonetimechristmas", 1);
				// From stage 2, deal6 can no longer be active, so the checks start at deal7.
				if (deal7.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 3);
				}
				if (deal8.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 4);
				}
				if (deal9.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 5);
				}
				if (deal10.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 6);
				}
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 3 && SaveData.instance.GetInt ("specialtwofoodtimerchristmas") <= 0) {
				print ("Starting .............................................3");
				UIManager.instance.dealsButton.SetActive (true);
				CountDownTimerRoom4.instance.counterValue = 86400;
				CountDownTimerRoom4.instance.activatetimer = true;
				SaveData.instance.SetInt ("specialtwofoodtimerchristmas", 86400);
				SaveData.instance.SetString ("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary ().ToString ());
				SaveData.instance.SetInt ("dealOncechristmas", 0);
				SaveData.instance.SetInt ("dealpopupclosechristmas", 1);

				SaveData.instance.SetInt ("specialdealofferonetimechristmas", 1);
				// Stages can jump: if Start skipped to deal9 or deal10 because products were
				// owned, the stage goes straight to 5 or 6 to match.
				if (deal8.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 4);
				}
				if (deal9.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 5);
				}
				if (deal10.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 6);
				}
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 4 && SaveData.instance.GetInt ("specialtwofoodtimerchristmas") <= 0) {
				print ("Starting .............................................4");
				UIManager.instance.dealsButton.SetActive (true);
				CountDownTimerRoom4.instance.counterValue = 86400;
				CountDownTimerRoom4.instance.activatetimer = true;
				SaveData.instance.SetInt ("specialtwofoodtimerchristmas", 86400);
				SaveData.instance.SetString ("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary ().ToString ());
				SaveData.instance.SetInt ("dealOncechristmas", 0);
				SaveData.instance.SetInt ("dealpopupclosechristmas", 1);

				SaveData.instance.SetInt ("specialdealofferonetimechristmas", 1);
				if (deal9.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 5);
				}
				if (deal10.activeSelf) {
					SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 6);
				}
			} else if (SaveData.instance.GetInt ("specialdealoffercloseoncechristmas") == 5 && SaveData.instance.GetInt ("specialtwofoodtimerchristmas") <= 0) {
				print ("Starting .............................................5");
				UIManager.instance.dealsButton.SetActive (true);
				CountDownTimerRoom4.instance.counterValue = 86400;
				CountDownTimerRoom4.instance.activatetimer = true;
				SaveData.instance.SetInt ("specialtwofoodtimerchristmas", 86400);
				SaveData.instance.SetString ("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary ().ToString ());
				SaveData.instance.SetInt ("dealOncechristmas", 0);
				SaveData.instance.SetInt ("dealpopupclosechristmas", 1);
				SaveData.instance.SetInt ("specialdealoffercloseoncechristmas", 6);
				SaveData.instance.SetInt ("specialdealofferonetimechristmas", 1);

			}
		} else if(SaveData.instance.GetInt ("showchristmasdeal") == 0)
		{
		// First regular close: there is no timer check. Two countdowns start: CountDownTimerRoom2
		// at 86400 and CountDownTimerRoom3 at 172800 (twice as long). Each is persisted in
		// PlayerPrefs with its own ToBinary timestamp.
		if (PlayerPrefs.GetInt ("specialdealoffercloseonce") == 0) {
			print ("Starting .............................................6");
			Debug.Log("specialfoodtimer : here : " + PlayerPrefs.GetInt ("specialfoodtimer"));
			CountDownTimerRoom2.instance.counterValue = 86400;
			CountDownTimerRoom2.instance.activatetimer = true;
			PlayerPrefs.SetInt ("specialfoodtimer", 86400);
			PlayerPrefs.SetString ("sysStringSpecialfood", System.DateTime.Now.ToBinary ().ToString ());
			CountDownTimerRoom3.instance.counterValue = 172800;
			CountDownTimerRoom3.instance.activatetimer = true;
			PlayerPrefs.SetInt ("specialtwofoodtimer", 172800);
			PlayerPrefs.SetString ("sysStringspecialtwofood", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetInt ("dealOnce", 0);
			// Stage 1 pairs with CurrentDealNumber 0; every advance below keeps CurrentDealNumber
			// one lower than the stage it writes (2→1, 3→2, 4→3).
			PlayerPrefs.SetInt ("specialdealoffercloseonce", 1);
			GameConstants.CurrentDealNumber = 0;
			SaveData.instance.SetInt ("specialdealofferonetime", 1);
			UIManager.instance.dealsButton.SetActive (true);
		} else if ((PlayerPrefs.GetInt ("specialdealoffercloseonce") == 1 && PlayerPrefs.GetInt ("specialfoodtimer") <= 0 && PlayerPrefs.GetInt ("specialtwofoodtimer") <= 0)) {
				// Each active panel sets its own next stage: deal2 gives 2, deal3 gives 3, deal4
				// gives 4, each restarting the countdowns first.
				if (deal2.activeSelf) {
			print ("Starting .............................................7");
			UIManager.instance.dealsButton.SetActive (true);
			CountDownTimerRoom2.instance.counterValue = 86400;
			CountDownTimerRoom2.instance.activatetimer = true;
			PlayerPrefs.SetInt ("specialfoodtimer", 86400);
			PlayerPrefs.SetString ("sysStringSpecialfood", System.DateTime.Now.ToBinary ().ToString ());
			CountDownTimerRoom3.instance.counterValue = 172800;
			CountDownTimerRoom3.instance.activatetimer = true;
			PlayerPrefs.SetInt ("specialtwofoodtimer", 172800);
			PlayerPrefs.SetString ("sysStringspecialtwofood", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetInt ("specialdealoffercloseonce", 2);
			GameConstants.CurrentDealNumber = 1;
			SaveData.instance.SetInt ("specialdealofferonetime", 1);
				}
				if (deal3.activeSelf) {
			print ("Starting .............................................8");
			UIManager.instance.dealsButton.SetActive (true);
			CountDownTimerRoom2.instance.counterValue = 86400;
			CountDownTimerRoom2.instance.activatetimer = true;

			PlayerPrefs.SetInt ("specialfoodtimer", 86400);

			PlayerPrefs.SetString ("sysStringSpecialfood", System.DateTime.Now.ToBinary ().ToString ());
			CountDownTimerRoom3.instance.counterValue = 172800;
			CountDownTimerRoom3.instance.activatetimer = true;

			PlayerPrefs.SetInt ("specialtwofoodtimer", 172800);

			PlayerPrefs.SetString ("sysStringspecialtwofood", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetInt ("specialdealoffercloseonce", 3);
			GameConstants.CurrentDealNumber = 2;
			SaveData.instance.SetInt ("specialdealofferonetime", 1);
				}
				// The deal4 path restarts only the Room2 countdown and leaves
				// "specialtwofoodtimer" at its current value.
				if (deal4.activeSelf) {
			print ("Starting .............................................9");
			UIManager.instance.dealsButton.SetActive (true);
			CountDownTimerRoom2.instance.counterValue = 86400;
			CountDownTimerRoom2.instance.activatetimer = true;
			
			PlayerPrefs.SetInt ("specialfoodtimer", 86400);
			
			PlayerPrefs.SetString ("sysStringSpecialfood", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetInt ("specialdealoffercloseonce", 4);
			GameConstants.CurrentDealNumber = 3;
			SaveData.instance.SetInt ("specialdealofferonetime", 1);
				}
			// dealOnce returns to 0 on every advance from stage 1, whichever panel was active.
			PlayerPrefs.SetInt ("dealOnce", 0);
		} else if ((PlayerPrefs.GetInt ("specialdealoffercloseonce") == 2 && PlayerPrefs.GetInt ("specialfoodtimer") <= 0 && PlayerPrefs.GetInt ("specialtwofoodtimer") <= 0)) {
				if (deal3.activeSelf) {
			print ("Starting .............................................10");
			UIManager.instance.dealsButton.SetActive (true);
			CountDownTimerRoom2.instance.counterValue = 86400;
			CountDownTimerRoom2.instance.activatetimer = true;
			
			PlayerPrefs.SetInt ("specialfoodtimer", 86400);
			
			PlayerPrefs.SetString ("sysStringSpecialfood", System.DateTime.Now.ToBinary ().ToString ());
			CountDownTimerRoom3.instance.counterValue = 172800;
			CountDownTimerRoom3.instance.activatetimer = true;

			PlayerPrefs.SetInt ("specialtwofoodtimer", 172800);

			PlayerPrefs.SetString ("sysStringspecialtwofood", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetInt ("specialdealoffercloseonce", 3);
			GameConstants.CurrentDealNumber = 2;
			SaveData.instance.SetInt ("specialdealofferonetime", 1);
				}
				if (deal4.activeSelf) {
			print ("Starting .............................................11");
			UIManager.instance.dealsButton.SetActive (true);
			CountDownTimerRoom2.instance.counterValue = 86400;
			CountDownTimerRoom2.instance.activatetimer = true;
			
			PlayerPrefs.SetInt ("specialfoodtimer", 86400);
			
			PlayerPrefs.SetString ("sysStringSpecialfood", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetInt ("specialdealoffercloseonce", 4);
			GameConstants.CurrentDealNumber = 3;
			SaveData.instance.SetInt ("specialdealofferonetime", 1);
				}
			PlayerPrefs.SetInt ("dealOnce", 0);
			PlayerPrefs.SetInt ("specialdealoffercloseonce", 3);
			GameConstants.CurrentDealNumber = 2;
		} else if ((PlayerPrefs.GetInt ("specialdealoffercloseonce") == 3 && PlayerPrefs.GetInt ("specialfoodtimer") <= 0 && PlayerPrefs.GetInt ("specialtwofoodtimer") <= 0)) {
			print ("Starting .............................................12");
			UIManager.instance.dealsButton.SetActive (true);
			CountDownTimerRoom2.instance.counterValue = 86400;
			CountDownTimerRoom2.instance.activatetimer = true;
			
			PlayerPrefs.SetInt ("specialfoodtimer", 86400);
			
			PlayerPrefs.SetString ("sysStringSpecialfood", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetInt ("specialdealoffercloseonce", 4);
			GameConstants.CurrentDealNumber = 3;
			SaveData.instance.SetInt ("specialdealofferonetime", 1);
		}
		}
		// Reached on every call, whether or not any stage advanced.
		SceneManager.UnloadSceneAsync("SpecialDeal");
	}
	/// <summary>
	/// Buys the starter pack. The wait popup goes up before the request and comes down on either
	/// outcome. On success, 550 gems are added once under SaveData "starterpackClick", and
	/// "starterpackBrought" is set. That flag is one of the two the regular track reads to choose
	/// between deal2 and deal3.
	/// </summary>
	public void starterpackClick()
	{
		storewaitPopUp.SetActive (true);
		// Captured by the callback for its result log.
		var productId = "starterpackhomedesigndreams";
		
		// The outcome is reported only through this callback, so every grant, flag and popup
		// change happens inside it.
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				// The grant runs only while the flag is 0, and the flag is set to 1 at the end, so
				// a second successful callback adds nothing. Example: Gems 120 becomes 670 the
				// first time and stays 670 the next.
				if (SaveData.instance.GetInt ("starterpackClick") == 0) {
					GameConstants.Gems = GameConstants.Gems + 550;
					receivedCoinsText.text = "550";
					youPurchasedNoAdsPopup.SetActive (true);

					purchaseText.text = "You have purchased Starter Pack!";
					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					// When a current user exists, its coin entry is overwritten with the new gem
					// total and ItemCounter.RefreshAll is called after that write.
					if (CurrentUser.main != null) {
						CurrentUser.main [ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll ();
					}

					SaveData.instance.SetInt ("starterpackClick", 1);
					PlayerPrefs.Save ();
				}
				// The gem label refresh sits outside the once-guard, so it shows the current total
				// on every success, even when nothing was added.
				if (UIManager.instance != null) {

					UIManager.instance.gemsValueText.text = GameConstants.Gems + "";
				}
				// "purchasednoads" is set on every successful purchase made through this popup,
				// whatever the product.
				SaveData.instance.SetInt ("purchasednoads", 1);
				SaveData.instance.SetInt ("starterpackBrought", 1);
				storewaitPopUp.SetActive (false);
			}
			
			// Failure only logs the error and drops the wait popup; no gems, flags or panels
			// change.
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);

			}
		} );
	}
	/// <summary>
	/// Same flow as starterpackClick for the best-deal pack: 2400 gems once under
	/// "bestdealpackClick", and "bestdealBrought" is set on every success, the other flag the
	/// regular track reads.
	/// </summary>
	public void bestdealpackClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "bestdealpackhomedesigndreams";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				if (SaveData.instance.GetInt ("bestdealpackClick") == 0) {
					// Example: Gems 500 becomes 2900, and the user's coin entry is set to 2900
					// too.
					GameConstants.Gems = GameConstants.Gems + 2400;
					receivedCoinsText.text = "2400";
					youPurchasedNoAdsPopup.SetActive (true);

					purchaseText.text = "You have purchased Best Deal Pack!";
					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					if (CurrentUser.main != null) {
						CurrentUser.main [ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll ();
					}

					SaveData.instance.SetInt ("bestdealpackClick", 1);
					PlayerPrefs.Save ();
				}
				if (UIManager.instance != null) {

					UIManager.instance.gemsValueText.text = GameConstants.Gems + "";
				}
				SaveData.instance.SetInt ("purchasednoads", 1);
				SaveData.instance.SetInt ("bestdealBrought", 1);
				storewaitPopUp.SetActive (false);
			}
			
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);
			}
		} );
	}
	/// <summary>
	/// Discount starter pack with its own product id and once-flag "starterpack50offClick", so it
	/// grants 550 gems independently of the full-price pack; it also sets "starterpackBrought".
	/// </summary>
	public void starterpack50offClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "starterpack50offhomedesigndreams";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				if (SaveData.instance.GetInt ("starterpack50offClick") == 0) {
					GameConstants.Gems = GameConstants.Gems + 550;
					receivedCoinsText.text = "550";
					youPurchasedNoAdsPopup.SetActive (true);

					purchaseText.text = "You have purchased Starter Pack!";
					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					if (CurrentUser.main != null) {
						CurrentUser.main [ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll ();
					}

					SaveData.instance.SetInt ("starterpack50offClick", 1);
					PlayerPrefs.Save ();
				}
				if (UIManager.instance != null) {

					UIManager.instance.gemsValueText.text = GameConstants.Gems + "";
				}
				SaveData.instance.SetInt ("purchasednoads", 1);
				SaveData.instance.SetInt ("starterpackBrought", 1);
				storewaitPopUp.SetActive (false);
				SaveData.instance.SetInt ("purchasednoads", 1);
			}
			
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);
			}
		} );
	}
	/// <summary>
	/// Discount best-deal pack: 2400 gems once under "bestdeal50offClick", and it also sets
	/// "bestdealBrought", so the regular track treats it like the full-price pack.
	/// </summary>
	public void bestdeal50offClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "bestdeal50offhomedesigndreams";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				if (SaveData.instance.GetInt ("bestdeal50offClick") == 0) {
					GameConstants.Gems = GameConstants.Gems + 2400;
					receivedCoinsText.text = "2400";
					youPurchasedNoAdsPopup.SetActive (true);

					purchaseText.text = "You have purchased Best Deal Pack!";
					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					if (CurrentUser.main != null) {
						CurrentUser.main [ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll ();
					}

					SaveData.instance.SetInt ("bestdeal50offClick", 1);
					PlayerPrefs.Save ();
				}
				if (UIManager.instance != null) {

					UIManager.instance.gemsValueText.text = GameConstants.Gems + "";
				}
				SaveData.instance.SetInt ("purchasednoads", 1);
				SaveData.instance.SetInt ("bestdealBrought", 1);
				storewaitPopUp.SetActive (false);
				SaveData.instance.SetInt ("purchasednoads", 1);
			}
			
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);
			}
		} );
	}
	/// <summary>
	/// Awesome deal: 325 gems once under "awesomedealClick"; it sets no flag that the panel
	/// selection reads.
	/// </summary>
	public void awesomedealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "awesomedealhomedesigndreams";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				if (SaveData.instance.GetInt ("awesomedealClick") == 0) {
					GameConstants.Gems = GameConstants.Gems + 325;
					receivedCoinsText.text = "325";
					youPurchasedNoAdsPopup.SetActive (true);

					purchaseText.text = "You have purchased Awesome Deal Pack!";
					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					if (CurrentUser.main != null) {
						CurrentUser.main [ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll ();
					}

					SaveData.instance.SetInt ("awesomedealClick", 1);
					PlayerPrefs.Save ();
				}
				if (UIManager.instance != null) {

					UIManager.instance.gemsValueText.text = GameConstants.Gems + "";
				}
				SaveData.instance.SetInt ("purchasednoads", 1);
				storewaitPopUp.SetActive (false);
				SaveData.instance.SetInt ("purchasednoads", 1);
			}
			
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);
			}
		} );
	}
	/// <summary>
	/// Special deal: 6000 gems once under "specialdealClick"; like the awesome deal, it leaves
	/// panel selection unaffected.
	/// </summary>
	public void specialdealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "specialdealhomedesigndreams";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				if (SaveData.instance.GetInt ("specialdealClick") == 0) {
					GameConstants.Gems = GameConstants.Gems + 6000;
					receivedCoinsText.text = "6000";
					youPurchasedNoAdsPopup.SetActive (true);
					purchaseText.text = "You have purchased Special Deal Pack!";

					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					if (CurrentUser.main != null) {
						CurrentUser.main [ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll ();
					}

					SaveData.instance.SetInt ("specialdealClick", 1);
					PlayerPrefs.Save ();
				}
				if (UIManager.instance != null) {

					UIManager.instance.gemsValueText.text = GameConstants.Gems + "";
				}
				SaveData.instance.SetInt ("purchasednoads", 1);
				storewaitPopUp.SetActive (false);
				SaveData.instance.SetInt ("purchasednoads", 1);
			}
			
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);
			}
		} );
	}
	/// <summary>
	/// Booster sampling: adds one each of tornado, glove and fireworks once under
	/// "boostersampling". The panel selection reads this same flag for deal8, so buying it moves
	/// the seasonal cascade towards deal82 or deal9. No gems are added and the gem label is not
	/// refreshed.
	/// </summary>
	public void boosterSamplingClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "boostersampling";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				if (SaveData.instance.GetInt ("boostersampling") == 0) {
					// Example: tornado 2, glove 0, fireworks 1 become 3, 1 and 2.
					GameConstants.tornado++;
					GameConstants.glove++;
					GameConstants.fireworks++;
					youPurchasedNoAdsPopup.SetActive (true);

					purchaseText.text = "You have purchased Booster Sampling Pack!";
					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					// All four counters, including the unchanged gem total, are copied into the
					// current user before RefreshAll.
					if (CurrentUser.main != null) {
						CurrentUser.main [ItemID.coin] = GameConstants.Gems;
						CurrentUser.main [ItemID.tornado] = GameConstants.tornado;
						CurrentUser.main [ItemID.glove] = GameConstants.glove;
						CurrentUser.main [ItemID.firework] = GameConstants.fireworks;
						ItemCounter.RefreshAll ();
					}

					SaveData.instance.SetInt ("boostersampling", 1);
					PlayerPrefs.Save ();
				}
				SaveData.instance.SetInt ("purchasednoads", 1);
				storewaitPopUp.SetActive (false);
				SaveData.instance.SetInt ("purchasednoads", 1);
			}
			
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);
			}
		} );
	}
	/// <summary>
	/// Heart forever: sets HeartForeverPurchased to 1 and lifes to 5 and shows UIManager's
	/// goldenLifeButton when UIManager exists, once under "heartforever". The seasonal cascade
	/// reads that flag together with "boostersampling". Gems and the gem label are untouched.
	/// </summary>
	public void heartForeverClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "heartforever";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				if (SaveData.instance.GetInt ("heartforever") == 0) {
					GameConstants.HeartForeverPurchased = 1;
					// Lives are assigned, not added: 2 becomes 5, and 7 would also become 5.
					GameConstants.lifes = 5;
					youPurchasedNoAdsPopup.SetActive (true);

					purchaseText.text = "You have purchased Heart Forever Pack!";
					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					if (UIManager.instance != null) {

						UIManager.instance.goldenLifeButton.SetActive (true);
					}

					SaveData.instance.SetInt ("heartforever", 1);
					PlayerPrefs.Save ();
				}
				SaveData.instance.SetInt ("purchasednoads", 1);
				storewaitPopUp.SetActive (false);
				SaveData.instance.SetInt ("purchasednoads", 1);
			}
			
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);
			}
		} );
	}
	/// <summary>
	/// Eve deal: 1100 gems once under "evedeal", which the deal9 choice reads; here the gem label
	/// refresh sits inside the once-guard, so a repeat success leaves the label alone.
	/// </summary>
	public void eveDealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "evedeal";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			
			if( didSucceed )
			{
				if (SaveData.instance.GetInt ("evedeal") == 0) {
					GameConstants.Gems = GameConstants.Gems + 1100;
					receivedCoinsText.text = "1100";
					youPurchasedNoAdsPopup.SetActive (true);

					purchaseText.text = "You have purchased Eve Deal Pack!";
					storePanel.SetActive (false);
					storewaitPopUp.SetActive (false);
					if (CurrentUser.main != null) {
						CurrentUser.main [ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll ();
					}
					if (UIManager.instance != null) {

						UIManager.instance.gemsValueText.text = GameConstants.Gems + "";
					}
					SaveData.instance.SetInt ("evedeal", 1);
					PlayerPrefs.Save ();
				}
				SaveData.instance.SetInt ("purchasednoads", 1);
				storewaitPopUp.SetActive (false);
				SaveData.instance.SetInt ("purchasednoads", 1);
			}
			
			if( !didSucceed )
			{
				Debug.Log ("purchase error: " + error);
				storewaitPopUp.SetActive (false);
			}
		} );
	}
	/// <summary>
	/// Premium seasonal deal: 12500 gems once under "premiumchristmasdeal", paired with "evedeal"
	/// in the deal9 choice; the label refresh runs on every success.
	/// </summary>
	public void premiumChristmasDealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "premiumchristmasdeal";

		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("premiumchristmasdeal") == 0) {
						// Example: Gems 300 becomes 12800.
						GameConstants.Gems = GameConstants.Gems + 12500;
						receivedCoinsText.text = "12500";
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Premium Christmas Deal Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (CurrentUser.main != null) {
							CurrentUser.main [ItemID.coin] = GameConstants.Gems;
							ItemCounter.RefreshAll ();
						}
						
						SaveData.instance.SetInt ("premiumchristmasdeal", 1);
						PlayerPrefs.Save ();
					}
					if (UIManager.instance != null) {
						
						UIManager.instance.gemsValueText.text = GameConstants.Gems + "";
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
	/// <summary>
	/// Best gems deal: 3500 gems once under "bestgemsdeal". The deal10 choice reads this flag with
	/// "gemsunlimitedheart", and when both are set the seasonal track clears itself. gemsValueText
	/// is not touched here.
	/// </summary>
	public void bestGemDealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "bestgemsdeal";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("bestgemsdeal") == 0) {
						GameConstants.Gems = GameConstants.Gems + 3500;
						receivedCoinsText.text = "3500";
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Best Gems Deal Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (CurrentUser.main != null) {
							CurrentUser.main [ItemID.coin] = GameConstants.Gems;
							ItemCounter.RefreshAll ();
						}
						
						SaveData.instance.SetInt ("bestgemsdeal", 1);
						PlayerPrefs.Save ();
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
	/// <summary>
	/// Combines a 6000-gem grant with the heart-forever effects, once under "gemsunlimitedheart",
	/// the second flag of the deal10 choice.
	/// </summary>
	public void gemsUnlimitedLivesDealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "gemsunlimitedheart";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("gemsunlimitedheart") == 0) {
						GameConstants.Gems = GameConstants.Gems + 6000;
						receivedCoinsText.text = "6000";
						// It sets only "gemsunlimitedheart", not "heartforever", so the deal8
						// choice still treats the standalone heart-forever product as not owned.
						GameConstants.HeartForeverPurchased = 1;
						GameConstants.lifes = 5;
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Gems Unlimited Lives Deal Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (CurrentUser.main != null) {
							CurrentUser.main [ItemID.coin] = GameConstants.Gems;
							ItemCounter.RefreshAll ();
						}
						if (UIManager.instance != null) {
							
							UIManager.instance.goldenLifeButton.SetActive (true);
						}
						
						SaveData.instance.SetInt ("gemsunlimitedheart", 1);
						PlayerPrefs.Save ();
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
	/// <summary>
	/// Discount booster sampling: same grant as boosterSamplingClick under its own flag
	/// "boostersampling50off". Panel selection reads only "boostersampling", so this purchase
	/// leaves the deal8 choice unchanged.
	/// </summary>
	public void boosterSampling50OffClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "boostersampling50off";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("boostersampling50off") == 0) {
						GameConstants.tornado++;
						GameConstants.glove++;
						GameConstants.fireworks++;
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Booster Sampling Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (CurrentUser.main != null) {
							CurrentUser.main [ItemID.coin] = GameConstants.Gems;
							CurrentUser.main [ItemID.tornado] = GameConstants.tornado;
							CurrentUser.main [ItemID.glove] = GameConstants.glove;
							CurrentUser.main [ItemID.firework] = GameConstants.fireworks;
							ItemCounter.RefreshAll ();
						}
						
						SaveData.instance.SetInt ("boostersampling50off", 1);
						PlayerPrefs.Save ();
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
	/// <summary>
	/// Discount heart forever under "heartforever50off": same effects as heartForeverClick, without
	/// setting the "heartforever" flag that the panels read.
	/// </summary>
	public void heartForever50OffClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "heartforever50off";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("heartforever50off") == 0) {
						GameConstants.HeartForeverPurchased = 1;
						GameConstants.lifes = 5;
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Heart Forever Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (UIManager.instance != null) {
							
							UIManager.instance.goldenLifeButton.SetActive (true);
						}
						
						SaveData.instance.SetInt ("heartforever50off", 1);
						PlayerPrefs.Save ();
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
	/// <summary>
	/// Discount eve deal: 1100 gems once under "evedeal50off", with no gem label refresh; the deal9
	/// choice reads only "evedeal".
	/// </summary>
	public void eve50OffDealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "evedeal50off";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("evedeal50off") == 0) {
						GameConstants.Gems = GameConstants.Gems + 1100;
						receivedCoinsText.text = "1100";
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Eve Deal Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (CurrentUser.main != null) {
							CurrentUser.main [ItemID.coin] = GameConstants.Gems;
							ItemCounter.RefreshAll ();
						}
						
						SaveData.instance.SetInt ("evedeal50off", 1);
						PlayerPrefs.Save ();
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
	/// <summary>
	/// Discount premium seasonal deal: 12500 gems once under "premiumchristmasdeal50off"; the deal9
	/// choice reads only the full-price flag.
	/// </summary>
	public void premiumChristmas50OffDealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "premiumchristmasdeal50off";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("premiumchristmasdeal50off") == 0) {
						GameConstants.Gems = GameConstants.Gems + 12500;
						receivedCoinsText.text = "12500";
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Premium Christmas Deal Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (CurrentUser.main != null) {
							CurrentUser.main [ItemID.coin] = GameConstants.Gems;
							ItemCounter.RefreshAll ();
						}
						
						SaveData.instance.SetInt ("premiumchristmasdeal50off", 1);
						PlayerPrefs.Save ();
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
	/// <summary>
	/// Discount best gems deal: 3500 gems once under "bestgemsdeal50off"; the deal10 choice reads
	/// only "bestgemsdeal".
	/// </summary>
	public void bestGem50OffDealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "bestgemsdeal50off";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("bestgemsdeal50off") == 0) {
						GameConstants.Gems = GameConstants.Gems + 3500;
						receivedCoinsText.text = "3500";
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Best Gems Deal Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (CurrentUser.main != null) {
							CurrentUser.main [ItemID.coin] = GameConstants.Gems;
							ItemCounter.RefreshAll ();
						}
						
						SaveData.instance.SetInt ("bestgemsdeal50off", 1);
						PlayerPrefs.Save ();
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
	/// <summary>
	/// Discount gems-plus-lives deal: 6000 gems and the heart-forever effects once under
	/// "gemsunlimitedheart50off", a flag the panel selection does not read.
	/// </summary>
	public void gemsUnlimitedLives50OffDealClick()
	{
		storewaitPopUp.SetActive (true);
		var productId = "gemsunlimitedheart50off";
		
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
			{
				Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
				
				if( didSucceed )
				{
					if (SaveData.instance.GetInt ("gemsunlimitedheart50off") == 0) {
						GameConstants.Gems = GameConstants.Gems + 6000;
						receivedCoinsText.text = "6000";
						// As with the other lives products, HeartForeverPurchased becomes 1 and
						// lifes is set to 5 rather than increased.
						GameConstants.HeartForeverPurchased = 1;
						GameConstants.lifes = 5;
					youPurchasedNoAdsPopup.SetActive (true);
						
					purchaseText.text = "You have purchased Gems Unlimited Lives Deal Pack!";
						storePanel.SetActive (false);
						storewaitPopUp.SetActive (false);
						if (CurrentUser.main != null) {
							CurrentUser.main [ItemID.coin] = GameConstants.Gems;
							ItemCounter.RefreshAll ();
						}
						if (UIManager.instance != null) {
							
							UIManager.instance.goldenLifeButton.SetActive (true);
						}
						
						SaveData.instance.SetInt ("gemsunlimitedheart50off", 1);
						PlayerPrefs.Save ();
					}
					SaveData.instance.SetInt ("purchasednoads", 1);
					storewaitPopUp.SetActive (false);
					SaveData.instance.SetInt ("purchasednoads", 1);
				}
				
				if( !didSucceed )
				{
					Debug.Log ("purchase error: " + error);
					storewaitPopUp.SetActive (false);
				}
			} );
	}
}
