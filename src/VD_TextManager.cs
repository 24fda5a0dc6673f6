using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the text packs and fonts of the selected language. A pack is Resources/Texts/<pack>.txt:
/// one line a text, tab-separated: its id, its text in each Language (enum order), and optionally
/// the name of a voice prefab. A pack with no file has no texts.
/// </summary>
public class VD_TextManager : VD_Manager {

	public Font NormalFont;
	public Material NormalFontMaterial;
	public Font NormalFontRussian;
	public Material NormalMaterialRussian;
	public Font SelectedFont;
	public Material SelectedFontMaterial;
	public Material SelectedFontMaterialRussian;
	public Font SelectedFontRussian;

	// Voice prefabs (VD_Voice + AudioSource) a pack line can name.
	public GameObject[] voicePrefabs = new GameObject[0];

	// The characterSize of the HUD texts, scaled per Language: German words run long and the
	// Cyrillic font is wider.
	public float characterSize = 1f;
	private static readonly float[] sizeFactors = { 1f, 0.9f, 1f, 1f, 1f, 1f, 0.9f, 1f };

	private Language selectedLanguage = Language.English;
	private bool hasUnlockedInternetLanguage = false;
	private Dictionary<string, Dictionary<string, VD_Text>> textPacks = new Dictionary<string, Dictionary<string, VD_Text>>();
	private Dictionary<string, List<GameObject>> packVoices = new Dictionary<string, List<GameObject>>();
	private VD_GameWorldManager gameWorldManager;

	public override void Initialize () {
		base.Initialize();
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
	}

	public Font GetLanguageFont (Language language) {
		return language == Language.Russian ? NormalFontRussian : NormalFont;
	}

	public float GetLanguageSizeFactor (Language language) {
		return characterSize * sizeFactors[(int)language];
	}

	public Language GetSelectedLanguage () {
		return selectedLanguage;
	}

	public Font GetSelectedLanguageFont () {
		return GetLanguageFont(selectedLanguage);
	}

	public float GetSelectedLanguageSizeFactor () {
		return GetLanguageSizeFactor(selectedLanguage);
	}

	/// <summary>
	/// Null when the pack is not loaded or lacks the id (the HUD text then shows "ERROR").
	/// </summary>
	public VD_Text GetText (string textPackID, string textID) {
		Dictionary<string, VD_Text> pack;
		VD_Text text;
		if (textPacks.TryGetValue(textPackID, out pack) && pack.TryGetValue(textID, out text))
			return text;
		return null;
	}

	public bool HasUnlockedInternetLanguage () {
		return hasUnlockedInternetLanguage;
	}

	public void LoadTextPack (string textPackID) {
		// Levels reload their pack on every start; a loaded pack is kept as it is.
		if (textPacks.ContainsKey(textPackID))
			return;

		Dictionary<string, VD_Text> pack = new Dictionary<string, VD_Text>();
		List<GameObject> voices = new List<GameObject>();
		TextAsset asset = Resources.Load("Texts/" + textPackID) as TextAsset;

		if (asset != null) {
			int languages = System.Enum.GetValues(typeof(Language)).Length;
			foreach (string line in asset.text.Split('\n')) {
				string[] columns = line.TrimEnd('\r').Split('\t');
				if (columns.Length <= languages || columns[0].StartsWith("#"))
					continue;

				string[] texts = new string[languages];
				System.Array.Copy(columns, 1, texts, 0, languages);

				AudioSource voice = columns.Length > languages + 1 ? CreateVoice(columns[languages + 1], voices) : null;
				pack[columns[0]] = new VD_Text(this, texts, voice);
			}
		}

		textPacks[textPackID] = pack;
		packVoices[textPackID] = voices;
	}

	// Voices live at the root with VD_Voice, so level changes keep them until their pack unloads.
	private AudioSource CreateVoice (string voiceName, List<GameObject> voices) {
		foreach (GameObject prefab in voicePrefabs) {
			if (prefab.name == voiceName) {
				GameObject voice = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
				voice.name = voiceName;
				DontDestroyOnLoad(voice);
				voices.Add(voice);
				return voice.GetComponent<AudioSource>();
			}
		}
		return null;
	}

	public void SetHasUnlockedInternetLanguage (bool unlocked) {
		hasUnlockedInternetLanguage = unlocked;
	}

	public void SetSelectedLanguage (Language language) {
		selectedLanguage = language;

		// Choosing the Internet language is what counts as having tried it (it clears its
		// "new content" badge).
		if (language == Language.Internet)
			gameWorldManager.SetGameEventHappened(GameEvent.TriedInternetLanguage);
	}

	public void UnLoadTextPack (string textPackID) {
		List<GameObject> voices;
		if (packVoices.TryGetValue(textPackID, out voices)) {
			foreach (GameObject voice in voices)
				Destroy(voice);
		}
		textPacks.Remove(textPackID);
		packVoices.Remove(textPackID);
	}
}
