/*
 * A button that shows one booster's owned count, title and description, and either selects that
 * booster for the current session or opens a purchase panel when none are owned. Refresh runs on
 * enable and whenever ItemCounter.refresh fires, so the count follows purchases. UpdateButtonStats
 * sets the gem price and panel texts from the booster's item ID before the panel is used.
 * BuyBooster spends gems, raises the owned count, saves the profile and signals counters; with too
 * few gems it hides the panel and loads the store additively.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Events;


[RequireComponent(typeof(Button))]
public class BoosterButton : MonoBehaviour {
	Button button;
	public Text counter;
	public GameObject nullCounter;
	public Image icon;
	public Text title;
	public Text description;
	IBooster prefab;
	public GameObject buyPanel;
	public Text buyValue;
	/// <summary>
	/// Gem price set by UpdateButtonStats; for item IDs other than tornado, glove and firework it
	/// keeps its previous value, starting at 0.
	/// </summary>
	int buyAmount = 0;
	public Text descriptionText;
	public Text header;
	public bool isShowingBuy = false;


	public void SetPrefab(IBooster prefab) {
		this.prefab = prefab;
		Refresh();
	}



	void Awake() {
		button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);
		buyPanel.SetActive(false);
		transform.localScale = Vector2.one * 0.7f;
	}

	void Update () {

	}

	void OnEnable() {
		// Paired with OnDisable so the handler is registered only while the button is active.
		ItemCounter.refresh += Refresh;
		Refresh();
	}

	void OnDisable() {
		ItemCounter.refresh -= Refresh;
	}




	void Refresh() {
		if (prefab != null) {
			// Without a profile assistant or current user the counter text is left unchanged.
			if (MonoBehaviourAssistant<ProfileAssistant>.main && CurrentUser.main != null)
				counter.text = CurrentUser.main[prefab.itemID].ToString();
			if (title)
				title.text = prefab.localized ? MonoBehaviourAssistant<LocalizationAssistant>.main[string.Format("booster/item/{0}/title", prefab.itemID)] : prefab.title;
			if (description)
				description.text = prefab.localized ? MonoBehaviourAssistant<LocalizationAssistant>.main[string.Format("booster/item/{0}/description", prefab.itemID)] : prefab.description;
		}
	}



	void OnClick() {
		// Runs before the enable checks, so panel texts match this booster even when the click
		// returns early.
		UpdateButtonStats();
		if (!SessionInfo.current.settings.sBoostersEnable && prefab as ISingleUseBooster != null)
			return;
		if (!SessionInfo.current.settings.mBoostersEnable && prefab as IMultipleUseBooster != null)
			return;
		BerryAnalytics.Event("Booster Button Pressed", new string[]{ "ItemID:" + prefab.itemID });
		if (CurrentUser.main[prefab.itemID] > 0) {
			SessionInfo.current.mBooster = prefab;
			SessionInfo.current.boosterSelected = true;
		} else {
			buyPanel.SetActive(true);
			buyPanel.GetComponent<Animator>().Play("booster_buy_out");
		}
	}


	void UpdateButtonStats() {
		if (prefab.itemID == ItemID.tornado) {
			buyAmount = 150;
			header.text = DontDestroy.instance.Translate("magicShuffle");
			descriptionText.text = DontDestroy.instance.Translate("magicShuffleDes");
		}
		else if (prefab.itemID == ItemID.glove) {
			buyAmount = 90;
			header.text = DontDestroy.instance.Translate("magicHammer");
			descriptionText.text = DontDestroy.instance.Translate("magicHammerDes");
		}
		else if (prefab.itemID == ItemID.firework) {
			buyAmount = 190;
			header.text = DontDestroy.instance.Translate("magicBall");
			descriptionText.text = DontDestroy.instance.Translate("magicBallDes");
		}
		buyValue.text = buyAmount.ToString();
	}


	public void ShowBuyPanel() {
		isShowingBuy = true;
		UpdateButtonStats();
		buyPanel.SetActive(true);
		// Layer -1 with time 0 restarts the animation from its start even if it is already
		// playing.
		buyPanel.GetComponent<Animator>().Play("booster_buy_out", -1, 0);
		buyPanel.GetComponent<Animator>().Play("booster_buy_out");
	}

	public void BuyBooster() {
		print("buy amount " + buyAmount + "  " + GameConstants.Gems);
		// Example: with 100 gems, a glove at 90 succeeds and leaves 10, while a firework at 190
		// opens the store.
		if (GameConstants.Gems >= buyAmount) {
			print("buy booster : " + prefab.itemID);
			CurrentUser.main[prefab.itemID] += 1;
			if (prefab.itemID == ItemID.firework) {
				GameConstants.fireworks = CurrentUser.main[prefab.itemID];
			}
			if (prefab.itemID == ItemID.glove) {
				GameConstants.glove = CurrentUser.main[prefab.itemID];
			}
			if (prefab.itemID == ItemID.tornado) {
				GameConstants.tornado = CurrentUser.main[prefab.itemID];
			}
			GameConstants.Gems -= buyAmount;
			// The coin item is set to the reduced gem balance so the saved profile matches it.
			CurrentUser.main[ItemID.coin] = GameConstants.Gems;

			UserUtils.WriteProfileOnDevice(CurrentUser.main);
			ItemCounter.RefreshAll();
			PlayerPrefs.Save();
			ItemCounter.refresh();
		} else {
			HideBuyPanel();
			SceneManager.LoadScene("Store", LoadSceneMode.Additive);
		}
	}

	public void HideBuyPanel() {
		isShowingBuy = false;
		buyPanel.GetComponent<Animator>().Play("booster_buy_in");
		// Deactivation waits 0.2 seconds so the hide animation can play first.
		Invoke("HideBuy", 0.2f);
	}

	void HideBuy() {
		buyPanel.SetActive(false);
	}
}
