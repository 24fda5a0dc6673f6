using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// This class manages the profiles manager, not the profiles themselves.
/// </summary>
public class VD_ProfileManager : VD_Manager
{
    public int numProfiles = 5;
    // Cuantos caracteres admite el nick de usuario
    public int maxProfileNameCharacters = 15;
    // Codigo de trampa para desbloquear los niveles
    public string unlockAllLevelsCode = "L'ESCUM!";
    public bool DecryptData = true;
    public bool EncryptData = true;

    private int selectedProfile;
    private bool unlockedOldSongs;
    private string profilesPath;
    private VD_Profile[] profiles;

    // Otros mánagers..
    private VD_TextManager textManager;
    private VD_HudManager hudManager;
    private VD_AudioManager audioManager;
    private VD_GameWorldManager gameWorldManager;
    private VD_BrushManager brushManager;
    private VD_MenuManager menuManager;
    private VD_InputManager inputmanager;

    public bool hasCreatedMetaprofileData;
    public bool hasSelectedDefaultLanguage;
    private Language defaultLanguge;

    public void SetUnlockedOldSongs()
    {
        unlockedOldSongs = true;
    }

    public bool GetUnlockedOldSongs()
    {
        return unlockedOldSongs;
    }
    
    private void SetPath()
    {
        // Iphone, iPad
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS the path goes two levels up from the app data folder, into the app's
            // Documents folder.
            profilesPath = Application.dataPath + "/../../Documents/";
        }
        // PC, Mac, Linux
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
        {
            // Desktop and every other platform use persistentDataPath.
            profilesPath = Application.persistentDataPath + "/";
        }
        // Resto de plataformas
        else
        {
            profilesPath = Application.persistentDataPath + "/";
        }
    }

    public override void Initialize ()
    {
        base.Initialize ();
        hasCreatedMetaprofileData = false;
        hasSelectedDefaultLanguage = false;

        // Buscamos mánagers que necesitamos..
        textManager = (VD_TextManager) FindObjectOfType(typeof(VD_TextManager));
        hudManager = (VD_HudManager) FindObjectOfType(typeof(VD_HudManager));
        audioManager = (VD_AudioManager) FindObjectOfType(typeof(VD_AudioManager));
        brushManager = (VD_BrushManager) FindObjectOfType(typeof(VD_BrushManager));
        gameWorldManager = (VD_GameWorldManager) FindObjectOfType(typeof(VD_GameWorldManager));
        menuManager = (VD_MenuManager) FindObjectOfType(typeof(VD_MenuManager));
        inputmanager = (VD_InputManager) FindObjectOfType(typeof(VD_InputManager));

        SetPath();

        // Creamos los objetos de cada una de las ranuras de profile
        profiles = new VD_Profile[numProfiles];
        for(int i=0; i<profiles.Length; ++i){
            profiles[i] = new VD_Profile();
            profiles[i].Initialize();
        }
        // El primer profile se suele usar para las pruebas del personal, por lo que le
        // damos un valor razonable como defecto
        profiles[0].Reset(brushManager.defaultBrushColor, HasSeenInternetLanguage());
        // Y lo cargamos para que su nick aparezca bien
        LoadProfile(0, true);

        // Damos valor al índice del profile seleccionado.
        InitSelectedProfile();
    }

    private void InitSelectedProfile()
    {
        // Cargamos el metaprofile para ver cual es el último profile al que hemos jugado
        selectedProfile = 0;
        LoadMetaProfileData();

        // When the remembered slot cannot be used, the first usable slot is chosen. If there is
        // none, an empty slot, or else slot 0, is reset so there is always a valid slot.
        if(profiles[selectedProfile].isEmpty || profiles[selectedProfile].isCorrupted)
        {
            bool found = SelectNonEmptyNorCorruptedProfile();
            if(!found){
                int index = FindEmptySlotOrReturnFirstSlot();
                // The slot that was found is reset and selected.
                profiles[index].Reset(brushManager.defaultBrushColor, HasSeenInternetLanguage());
                selectedProfile = index;
            }
        }
        SetSelectedProfile(selectedProfile, false);
    }

    private bool HasSeenInternetLanguage()
    {
        // Empty slots are skipped, so a reset slot does not count as having tried the internet
        // language.
        for (int i = 0; i < profiles.Length; ++i)
        {
            if (!profiles[i].isEmpty && profiles[i].EventHappened(GameEvent.TriedInternetLanguage))
            {
                return true;
            }
        }
        return false;
    }

    private int FindEmptySlotOrReturnFirstSlot()
    {
        for(int i=0; i<profiles.Length; ++i){
            if(profiles[i].isEmpty){
                return i;
            }
        }
        // Falls back to slot 0 when every slot is in use. The caller's Reset then clears slot 0 in
        // memory.
        return 0;
    }

    // Busca perfiles que no estan ni vacios ni corruptos
    private bool SelectNonEmptyNorCorruptedProfile()
    {
        int found = -1;
        // Picks the lowest usable index. It writes both metadata copies only when a slot is found.
        for(int i=0; i<profiles.Length; ++i)
        {
            if(!profiles[i].isEmpty && !profiles[i].isCorrupted)
            {
                found = i;
                break;
            }
        }
    
        if(found != -1)
        {
            selectedProfile = found;
            SaveMetaProfileData(0);
            SaveMetaProfileData(1);
        }

        return found != -1;
    }

    private void CheckClearedInChallengeModeGameEvents()
    {
        bool newGameEvent = true;

        int levelIndex = 0;
        // Checks every level except the last. With four level numbers it checks indexes 0, 1 and
        // 2, and it stops at the first one not cleared. When all of them are cleared, levelIndex
        // ends at 3, the last index, which is used below. levelNumbers needs at least one entry.
        while (levelIndex < gameWorldManager.levelNumbers.Length - 1 && newGameEvent)
        {
            newGameEvent = HasClearedLevelInChallengeMode(gameWorldManager.levelNumbers[levelIndex]);
            ++levelIndex;
        }

        if (newGameEvent)
        {
            gameWorldManager.SetGameEventHappened(GameEvent.ClearedAllLevelsInChallengeModeExceptLast);
            // Reaching this line means every earlier level was already cleared, so clearing the
            // last level as well marks the whole game as cleared in challenge mode.
            if (HasClearedLevelInChallengeMode(gameWorldManager.levelNumbers[levelIndex]))
            {
                gameWorldManager.SetGameEventHappened(GameEvent.GameClearedInChallengeMode);
            }
        }
    }

    // Fija nivel superado en modo challenge.
    // Devuelve true si se ha registrado un nuevo nivel en el 
    // modo challenge. Devuelve false si no.
    public bool SetClearedLevelInChallengeMode(int level)
    {
        if (profiles[selectedProfile].SetClearedLevelInChallengeMode(level))
        {
            // The events are only checked again when a new level was recorded, which avoids a save
            // on every repeat clear.
            CheckClearedInChallengeModeGameEvents();
            SaveGame(selectedProfile);
            return true;
        }
        else
        {
            return false;
        }
    }

    // Pone a true o false segun si nivel está superado en modo challenge o no.
    public bool HasClearedLevelInChallengeMode(int profileNumber, int levelNumber)
    {
        return profiles[profileNumber].HasClearedLevelInChallengeMode(levelNumber);
    }

    public bool HasClearedLevelInChallengeMode(int levelNumber)
    {
        return profiles[selectedProfile].HasClearedLevelInChallengeMode(levelNumber);
    }
    
    // Devuelve true si nos llaman e y existe, devuelve false en caso contrario
    public bool EventHappened (GameEvent e)
    {
        return profiles [selectedProfile].EventHappened(e);
    }
    
	public bool EventHappened (int profileNumber, GameEvent e)
	{
		return profiles [profileNumber].EventHappened(e);
	}
	
	
	public bool RemoveEventHappened (GameEvent e)
	{
		return RemoveEventHappened(selectedProfile, e);
    }
	
	public bool RemoveEventHappened (int profileNumber, GameEvent e)
	{
		return profiles [profileNumber].RemoveEventHappened (e);
    }
	
	// Devuelve true si añade el evento e.
	public bool SetGameEventHappened (GameEvent e)
	{
		return SetGameEventHappened(selectedProfile, e);
    }

	// Devuelve true si añade el evento e.
	public bool SetGameEventHappened (int profileNumber, GameEvent e)
	{
		// Saves only when the event is newly added, so adding the same event twice costs no write.
		if (profiles [profileNumber].SetGameEventHappened (e))
        {
			SaveGame(profileNumber);
			return true;
		} 
        else
        {
			return false;
		}
	}
	// ---------------------------------------------------------
	// Metodos relaccionados con unlockedminigames y unlockedartgallery
	public bool UnlockedMinigameHappened (UnlockedMinigames e)
	{
		return profiles[selectedProfile].UnlockedMinigameHappened(e);
	}

	// Devuelve true si añade el evento e.
	public bool SetUnlockedMinigameHappened (UnlockedMinigames e)
	{
		if (profiles[selectedProfile].SetUnlockedMinigameHappened(e))
		{
			SaveGame(selectedProfile);
			return true;
		} 
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Unlike the art gallery version, removing a minigame does not save.
	/// </summary>
	public bool RemoveUnlockedMinigameHappened (UnlockedMinigames e)
	{
		return profiles [selectedProfile].RemoveUnlockedMinigameHappened (e);
	}

	// Calcula cuantos minijuegos se han desbloqueado
	public int GetUnlockedMinigameCount ()
	{
		return profiles[selectedProfile].GetUnlockedMinigameCount();
	}

	public bool UnlockedArtGalleryHappened (UnlockedArtGallery e)
	{
		return profiles[selectedProfile].UnlockedArtGalleryHappened(e);
	}
	
	// Devuelve true si añade el evento e.
	public bool SetUnlockedArtGalleryHappened (UnlockedArtGallery e)
	{
		if (profiles[selectedProfile].SetUnlockedArtGalleryHappened(e))
		{
			SaveGame(selectedProfile);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool RemoveUnlockedArtGalleryHappened (UnlockedArtGallery e)
	{
		if (profiles[selectedProfile].RemoveUnlockedArtGalleryHappened(e))
		{
			SaveGame(selectedProfile);
			return true;
		}
		else
		{
			return false;
		}
	}

	// Calcula cuantos imagenes se han desbloqueado
	public int GetUnlockedArtGalleryCount ()
	{
		return profiles[selectedProfile].GetUnlockedArtGalleryCount();
	}
	
	
	
	public bool UnviewedMinigameHappened (ExtrasUnviewedMinigameEvents e)
	{
		return profiles[selectedProfile].UnviewedMinigameHappened(e);
	}
	
	// Devuelve true si añade el evento e.
	public bool SetUnviewedMinigame (ExtrasUnviewedMinigameEvents e)
	{
		if (profiles[selectedProfile].SetUnviewedMinigame(e))
		{
			SaveGame(selectedProfile);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool RemoveUnviewedMinigameHappened (ExtrasUnviewedMinigameEvents e)
	{
		return profiles [selectedProfile].RemoveUnviewedMinigame (e);
	}
	
	// Calcula cuantos minijuegos no se han visto
	public int GetUnviewedMinigameCount ()
	{
		return profiles[selectedProfile].GetUnviewedMinigameCount();
	}

	public bool UnviewedArtGalleryHappened (ExtrasUnviewedArtGalleryEvents e)
	{
		return profiles[selectedProfile].UnviewedArtGalleryHappened(e);
	}
	
	// Devuelve true si añade el evento e.
	public bool SetUnviewedArtGallery (ExtrasUnviewedArtGalleryEvents e)
	{
		if (profiles[selectedProfile].SetUnviewedArtGallery(e))
		{
			SaveGame(selectedProfile);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool RemoveUnviewedArtGalleryHappened (ExtrasUnviewedArtGalleryEvents e)
	{
		return profiles [selectedProfile].RemoveUnviewedArtGallery (e);
	}
	
	// Calcula cuantas imagenes no se han visto
	public int GetUnviewedArtGalleryCount ()
	{
		return profiles[selectedProfile].GetUnviewedArtGalleryCount();
	}
	
	
	public bool UnviewedSettingsHappened (SettingsUnviewedElements e)
	{
		return profiles[selectedProfile].UnviewedSettingsHappened(e);
	}
	
	// Devuelve true si añade el evento e.
	public bool SetUnviewedSettings (SettingsUnviewedElements e)
	{
		if (profiles[selectedProfile].SetUnviewedSettings(e))
		{
			SaveGame(selectedProfile);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool RemoveUnviewedSettings (SettingsUnviewedElements e)
	{
		return profiles [selectedProfile].RemoveUnviewedSettings (e);
	}
	
	// Calcula cuantos ajustes no se han visto
	// Añade 1 si es necesario para el idioma internet
	public int GetUnviewedSettingsCount ()
	{
		// Adds 1 only when the internet language is unlocked but this profile has not tried it
		// yet. For example, 2 unseen settings plus an untried unlocked language gives 3.
		if (profiles[selectedProfile].EventHappened(GameEvent.TriedInternetLanguage) || ! textManager.HasUnlockedInternetLanguage())
		{
			return profiles[selectedProfile].GetUnviewedSettingsCount();
		}
		else
		{
			return profiles[selectedProfile].GetUnviewedSettingsCount()+1;
		}
	}
	
    // Libera la RAM borrando la memoria de todas las profiles excepto la seleccionada.
    public void UnloadAllProfilesExceptSelected()
    {
        for (int i = 0; i < profiles.Length; ++i)
        {
            // Only memory is cleared. Stored data stays in PlayerPrefs and can be read again with
            // LoadProfile.
            if (selectedProfile != i)
            {
                profiles[i].Reset(brushManager.defaultBrushColor, HasSeenInternetLanguage());
            }
        }
    }

    // Comprueba las veces que se han eliminado objetos y decide cuales 
    // se dan como superadas
    public void CheckColorEventsClearedLevelsAndGetColors()
    {
        CheckColorEventsClearedLevelsAndGetColors(selectedProfile);
    }

    private void CheckColorEventsClearedLevelsAndGetColors(int profileSlot)
    {
        // Each colour whose tutorial level has not been cleared is taken away. If the brush
        // currently selected uses that colour, it goes back to the default so it never points at a
        // colour the profile does not have. This only happens for the selected slot.
        if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithBlueTutorial))
        {
            RemoveEventHappened(profileSlot, GameEvent.GetBlueColor);
            RemoveEventHappened(profileSlot, GameEvent.GetEraserColor);
            // Si tenia seleccionado el color eliminado volvemos al defecto.
            if(selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Black)
            {
                brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
            }
        }
        if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithGreenTutorial))
        {
            RemoveEventHappened(profileSlot, GameEvent.GetGreenColor);
            // Si tenia seleccionado el color eliminado volvemos al defecto.
            if(selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Green)
            {
                brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
            }
        }
        if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithBrownTutorial))
        {
            RemoveEventHappened(profileSlot, GameEvent.GetBrownColor);
            // Si tenia seleccionado el color eliminado volvemos al defecto.
            if(selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Brown)
            {
                brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
            }
        }
        if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithRedTutorial))
        {
            RemoveEventHappened(profileSlot, GameEvent.GetRedColor);
            // Si tenia seleccionado el color eliminado volvemos al defecto.
            if(selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Red)
            {
                brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
            }
        }
        if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithYellowTutorial))
        {
            RemoveEventHappened(profileSlot, GameEvent.GetYellowColor);
            // Si tenia seleccionado el color eliminado volvemos al defecto.
            if(selectedProfile == profileSlot && brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Yellow)
            {
                brushManager.SetSelectedBrushColor(brushManager.defaultBrushColor);
            }
        }
        if (!EventHappened(profileSlot, GameEvent.ClearedLevelWithEraserTutorial))
        {
            RemoveEventHappened(profileSlot, GameEvent.HasDoneEraserTutorial);
        }
        //ResetAddedPaletteColors devuelve la paleta a los colores estándard.
        brushManager.ResetAddedPaletteColors();
    }

    public void Reset()
    {
    }

    // Devuelve true si la profile actual o está vacía o está corrupta.
    public bool SelectedProfileIsEmptyOrCorrupted()
    {
        return profiles[selectedProfile].isEmpty || profiles[selectedProfile].isCorrupted;
    }

    // Devuelve true si todas las profiles están o vacías o corruptas.
    public bool AllProfilesAreEmptyOrCorrupted()
    {
        bool result = true;
        // The loop stops at the first usable slot. With no slots at all, the result is true.
        for(int i=0; i<profiles.Length && result; ++i){
            result = profiles[i].isEmpty || profiles[i].isCorrupted;
        }
        return result;
    }


    public bool IsProfileEmpty(int profileSlot)
    {
        return profiles[profileSlot].isEmpty;
    }

    // Determina si la profile especificada esta corrupta
    public bool IsProfileCorrupted(int profileSlot)
    {
        return profiles[profileSlot].isCorrupted;
    }

    public int GetSelectedProfileNumber()
    {
        return selectedProfile;
    }

    public string GetProfileName(int profileSlot)
    {
        return profiles[profileSlot].name;
    }

    // Los nombres de los ficheros son "profileSlot" + fileCopyNumber + "savegame.xml".
    // El fichero copy number indica en qué fichero escribir. 1 es para la copia y 0 para la profile real
    protected string GetProfileFile(int profileSlot, int fileCopyNumber)
    {
        return profilesPath + profileSlot.ToString() + fileCopyNumber.ToString() + "savegame.xml";
    }

    protected string GetProfileMetaDataFile(int fileCopyNumber)
    {
        // For example, copy 1 gives "1metaprofiledata.xml" in profilesPath.
        return profilesPath + fileCopyNumber.ToString() + "metaprofiledata.xml";
    }

    public string GetCurrentProfileName()
    {
        return GetProfileName(selectedProfile);
    }

    public void SetSelectedProfile(int profileSlot, bool saveProfileMetadata)
    {
        selectedProfile = profileSlot;
    }

    // Devuelve cierto si la profile está vacía y por tanto no se ha cargado, falso si la profile se ha cargado
    public bool LoadProfile(int profileSlot, bool aInitializeScreen)
    {
        bool corruptedFile = false;
        return LoadProfile(profileSlot, 0, out corruptedFile, aInitializeScreen);
    }

    private bool LoadProfile(int profileSlot, int fileCopyNumber, out bool corruptedFile, bool aInitializeScreen)
    {

        // Comprobamos si la profile está vacía, en cuyo caso no se carga
        profiles[profileSlot].isEmpty = !PlayerPrefs.HasKey("level");
        if (!profiles[profileSlot].isEmpty)
        {
            profiles[profileSlot].level = PlayerPrefs.GetInt("level");
        }
        // This acts on the selected slot, not on profileSlot. During Initialize the selected slot
        // is still the default, 0. Passing savegame false avoids writing back while loading.
        UpdateSelectedProfileLevel(profiles[profileSlot].level, true, false);

        corruptedFile = false;

        return profiles [profileSlot].isEmpty;
    
    }

    public int GetSelectedProfileLastLevelPlayed()
    {
        return profiles[selectedProfile].lastLevelPlayed;
    }

    public int GetSelectedProfileLevel()
    {
        return profiles[selectedProfile].level;
    }

    public int GetProfileLevel(int profileSlot)
    {
        return profiles[profileSlot].level;
    }

    // metodos minigames
    public int GetMinigamePoints(string aMinigame)
    {
        // Names must match exactly, including case. An unknown name gives 0 here, "" from the
        // trophy getter, and the setters ignore it.
        switch(aMinigame)
        {
            case "Crawlaggar": return profiles[selectedProfile].CrawlaggarPoints;
            case "Vaccumore": return profiles[selectedProfile].VaccumorePoints;
            case "Shyphonith": return profiles[selectedProfile].ShyphonithPoints;
            case "Klimeth": return profiles[selectedProfile].KlimethPoints;
            case "Custodiss": return profiles[selectedProfile].CustodissPoints;

            default: return 0;
        }
    }

    public string GetMinigameTrophy(string aMinigame)
    {
        switch (aMinigame)
        {
            case "Crawlaggar": return profiles[selectedProfile].CrawlaggarTrophy;
            case "Vaccumore": return profiles[selectedProfile].VaccumoreTrophy;
            case "Shyphonith": return profiles[selectedProfile].ShyphonithTrophy;
            case "Klimeth": return profiles[selectedProfile].KlimethTrophy;
            case "Custodiss": return profiles[selectedProfile].CustodissTrophy;

            default: return "";
        }
    }

    /// <summary>
    /// The setters only change memory. Nothing is written until SaveGame runs.
    /// </summary>
    public void SetMinigamePoints(string aMinigame, int aPoints)
    {
        switch (aMinigame)
        {
            case "Crawlaggar": profiles[selectedProfile].CrawlaggarPoints = aPoints;
                                break;
            case "Vaccumore": profiles[selectedProfile].VaccumorePoints = aPoints;
                                break;
            case "Shyphonith": profiles[selectedProfile].ShyphonithPoints = aPoints;
                                break;
            case "Klimeth": profiles[selectedProfile].KlimethPoints = aPoints;
                                break;
            case "Custodiss": profiles[selectedProfile].CustodissPoints = aPoints;
                                break;
        }
    }

    public void SetMinigameTrophy(string aMinigame, string aTrophy)
    {
        switch (aMinigame)
        {
            case "Crawlaggar": profiles[selectedProfile].CrawlaggarTrophy = aTrophy;
                                break;
            case "Vaccumore": profiles[selectedProfile].VaccumoreTrophy = aTrophy;
                                break;
            case "Shyphonith": profiles[selectedProfile].ShyphonithTrophy = aTrophy;
                                break;
            case "Klimeth": profiles[selectedProfile].KlimethTrophy = aTrophy;
                                break;
            case "Custodiss": profiles[selectedProfile].CustodissTrophy = aTrophy;
                                break;
        }


    }

    public bool GetNewSongs()
    {
        return profiles[selectedProfile].newSongs;
    }
    public void SetNewSongs(bool aNewSongs)
    {
        profiles[selectedProfile].newSongs = aNewSongs;
    }

    public void UpdateSelectedProfileLevel(int level, bool updateLastLevelPlayed, bool savegame)
    {

        if (updateLastLevelPlayed)
        {
            profiles[selectedProfile].lastLevelPlayed = level;
        }

        // The highest level only moves upward. lastLevelPlayed above can move either way.
        if (level > profiles[selectedProfile].level)
        {
            profiles[selectedProfile].level = level;
        }

        // Mark gameEvent UnlockedInternetLanguage
        if (textManager.HasUnlockedInternetLanguage() && ! gameWorldManager.EventHappened(GameEvent.UnlockedInternetLanguage))
        {
            gameWorldManager.SetGameEventHappened(GameEvent.UnlockedInternetLanguage);
        }

        // Mark new colors
        // If challenge we give all colors, and make the player extremly happy
        if (gameWorldManager.IsChallengeModeActivated() || (gameWorldManager.debugging && gameWorldManager.debuggingLevelFlags == LevelFlags.Challenge))
        {   
            gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBabyBornTransform);
            gameWorldManager.SetGameEventHappened(GameEvent.GetBlueColor);
            gameWorldManager.SetGameEventHappened(GameEvent.GetEraserColor);
            gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBlueTutorial);
            gameWorldManager.SetGameEventHappened(GameEvent.HasDoneEraserTutorial);
            gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithEraserTutorial);
            gameWorldManager.SetGameEventHappened(GameEvent.GetGreenColor);
            gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithGreenTutorial);
            gameWorldManager.SetGameEventHappened(GameEvent.GetBrownColor);
            gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBrownTutorial);
            gameWorldManager.SetGameEventHappened(GameEvent.GetRedColor);
            gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithRedTutorial);
            gameWorldManager.SetGameEventHappened(GameEvent.GetYellowColor);
            gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithYellowTutorial);
            gameWorldManager.SetGameEventHappened(GameEvent.UnlockedChallengeMode);
            gameWorldManager.SetGameEventHappened(GameEvent.GameCleared);
        }
        else
        {
            // level game events
            if (level >= 103)
            {
                gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBabyBornTransform);
            }

            if (level >= 103)
            {
                gameWorldManager.SetGameEventHappened(GameEvent.GetBlueColor);
                gameWorldManager.SetGameEventHappened(GameEvent.GetEraserColor);
                gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBlueTutorial);
            }

            if (level >= 104)
            {
                gameWorldManager.SetGameEventHappened(GameEvent.HasDoneEraserTutorial);
                gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithEraserTutorial);
            }
            
            if (level >= 203)
            {
                gameWorldManager.SetGameEventHappened(GameEvent.GetGreenColor);
                gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithGreenTutorial);
            }
            
            if (level >= 303)
            {
                gameWorldManager.SetGameEventHappened(GameEvent.GetBrownColor);
                gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithBrownTutorial);
            }
            
            if (level >= 403)
            {
                gameWorldManager.SetGameEventHappened(GameEvent.GetRedColor);
                gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithRedTutorial);
            }
            
            if (level >= 503)
            {
                gameWorldManager.SetGameEventHappened(GameEvent.GetYellowColor);
                gameWorldManager.SetGameEventHappened(GameEvent.ClearedLevelWithYellowTutorial);
            }

            if(level >= 600){
                gameWorldManager.SetGameEventHappened(GameEvent.GameCleared);
            }
        }
        
        // Copies the challenge mode flag and the brush colour into the profile, so a later save
        // keeps the state they had at this call.
        profiles[selectedProfile].challengeModeActivated = gameWorldManager.IsChallengeModeActivated();
        profiles[selectedProfile].selectedBrushManagerColor = brushManager.GetSelectedBrushTerrainColor();

        if (savegame)
        {
            SaveGame();
        }
    }

    public Language StringToLanguage(string languageString)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for names that are not
        // defined. The other StringTo methods behave the same way.
        return (Language) Enum.Parse(typeof(Language), languageString);
    }

    public GameEvent StringToEvent(string eventString)
    {
        return (GameEvent) Enum.Parse(typeof(GameEvent), eventString);
    }

    public HudMode StringToHudMode(string hudModeString)
    {
        return (HudMode) Enum.Parse(typeof(HudMode), hudModeString);
    }

    public TerrainColor StringToTerrainColor(string terrainColorString)
    {
        return (TerrainColor) Enum.Parse(typeof(TerrainColor), terrainColorString);
    }

    // Devuelve true si el profile actual es L'ESCUM!
    public bool IsLEscum()
    {
        // Needs both the exact cheat name and allowCheats. A profile created with that name stops
        // counting once cheats are turned off.
        return profiles[selectedProfile].name.CompareTo(unlockAllLevelsCode) == 0 && gameWorldManager.allowCheats;
    }


    public void CreateProfile(string newName, int profileSlot)
    {
        // This comes before Reset because the new profile copies the selected language. A locked
        // internet language would otherwise be stored in the profile.
        if (textManager.GetSelectedLanguage() == Language.Internet && ! textManager.HasUnlockedInternetLanguage())
        {
            textManager.SetSelectedLanguage(defaultLanguge);
        }

        profiles[profileSlot].Reset(brushManager.defaultBrushColor, HasSeenInternetLanguage());
        // The cheat name only works when cheats are allowed. With cheats off, the same name
        // creates a normal profile.
        if (newName.CompareTo(unlockAllLevelsCode) == 0 && gameWorldManager.allowCheats)
        {
            // Create L'escum
            profiles[profileSlot].name = newName;
            profiles[profileSlot].hudMode = hudManager.GetHudMode();
            profiles[profileSlot].selectedLanguage = textManager.GetSelectedLanguage();
            // 600 meets every level threshold in UpdateSelectedProfileLevel, including
            // GameCleared.
            profiles[profileSlot].level = 600;
            profiles[profileSlot].lastLevelPlayed = 101;
            profiles[profileSlot].challengeModeActivated = false;
        }
        else
        {
            // Create normal profile
            profiles[profileSlot].name = newName;
            profiles[profileSlot].hudMode = hudManager.GetHudMode();
            profiles[profileSlot].selectedLanguage = textManager.GetSelectedLanguage();
            profiles[profileSlot].level = 0;
            profiles[profileSlot].lastLevelPlayed = 0;
            profiles[profileSlot].challengeModeActivated = false;
            profiles[profileSlot].timePlayed = 0;
        }
        profiles[profileSlot].voiceVolume = audioManager.GetVoiceVolume();
        profiles[profileSlot].fxVolume = audioManager.GetFXVolume();
        profiles[profileSlot].songVolume = audioManager.GetSongVolume();
        profiles[profileSlot].mouseSensibility = inputmanager.GetMouseSpeed();
        // Set before WriteProfile, so the new slot stops counting as empty.
        profiles[profileSlot].isEmpty = false;
        VD_ConfigurationManager lCM = VD_ConfigurationManager.GetInstance();
        profiles[profileSlot].lWidth = lCM.GetScreenWidth();
        profiles[profileSlot].lHeight = lCM.GetScreenHeight();
        profiles[profileSlot].lFullscreen = lCM.GetFullscreen();
		profiles[profileSlot].autoquality = gameWorldManager.GetAutoQualityActive();
		profiles[profileSlot].postprocessing = gameWorldManager.GetRenderToTexturePaintingsActive();
		profiles[profileSlot].hdtextures = gameWorldManager.GetHDTexturesActive();
		profiles[profileSlot].vsync = gameWorldManager.GetVSyncActive();
        WriteProfile(profileSlot, 0);
        SetSelectedProfile(profileSlot, true);

        // This must come after SetSelectedProfile, because IsLEscum reads the selected slot.
        if (IsLEscum())
        {
            gameWorldManager.SetGameEventHappened(GameEvent.UnlockedInternetLanguage);
        }
    }

    // Guarda en PlayerPrefs el nivel de la ranura especificada si supera el guardado.
    private void WriteProfile(int profileSlot, int fileCopyNumber)
    {
        // The stored level can only rise here. For example, a stored 305 and a profile level of
        // 203 writes nothing. DeleteProfile is the only place that lowers it, by deleting
        // it.
        if (!PlayerPrefs.HasKey("level") || PlayerPrefs.GetInt("level") < profiles[profileSlot].level) //if nothing saved or if next level has been reached, save it // 
        {
            PlayerPrefs.SetInt("level", profiles[profileSlot].level);
        }
    }
   
    public void DeleteProfile(int profileSlot)
    {
        profiles[profileSlot].Reset(brushManager.defaultBrushColor, HasSeenInternetLanguage());
        // Deletes the key instead of going through WriteProfile, because WriteProfile never
        // lowers the stored value, and a stored level makes the slot load as non-empty.
        PlayerPrefs.DeleteKey("level");
    }

    // Devuelve una lista con los identificadores de todos los profile
    public List<string> GetAllProfilesId()
    {
        // Declaramos la variable que guardará los resultados
        List<string> result = new List<string>();

        return result;
    }

    // Escribe la ranura en la profile guardada.
    public void SaveGame()
    {
        SaveGame(selectedProfile);
    }

    // Escribe la ranura en la profile guardada.
    public void SaveGame(int profileSlot)
    {

        // Empty slots are never written. Otherwise saving an unused slot would store its level and
        // make every slot read as non-empty on the next load.
        if (!IsProfileEmpty(profileSlot))
        {
            // Refreshes the slot from the live manager state before writing, so settings changed
            // in menus are kept.
            profiles[profileSlot].selectedLanguage = textManager.GetSelectedLanguage();
            profiles[profileSlot].hudMode = hudManager.GetHudMode();
            profiles[profileSlot].voiceVolume = audioManager.GetVoiceVolume();
            profiles[profileSlot].fxVolume = audioManager.GetFXVolume();
            profiles[profileSlot].songVolume = audioManager.GetSongVolume();
            profiles[profileSlot].mouseSensibility = inputmanager.GetMouseSpeed();
            profiles[profileSlot].timePlayed = gameWorldManager.GetTimePlayed();
            VD_ConfigurationManager lCM = VD_ConfigurationManager.GetInstance();
            profiles[profileSlot].lWidth = lCM.GetScreenWidth();
            profiles[profileSlot].lHeight = lCM.GetScreenHeight();
            profiles[profileSlot].lFullscreen = lCM.GetFullscreen();
			profiles[profileSlot].autoquality = gameWorldManager.GetAutoQualityActive();
			profiles[profileSlot].postprocessing = gameWorldManager.GetRenderToTexturePaintingsActive();
			profiles[profileSlot].hdtextures = gameWorldManager.GetHDTexturesActive();
			profiles[profileSlot].vsync = gameWorldManager.GetVSyncActive();
            // Both copies write the same PlayerPrefs key, so the second call only writes when the
            // first one did not already raise the value.
            WriteProfile(profileSlot, 0);
            WriteProfile(profileSlot, 1);
        }
    }

    public void SaveMetaProfileData()
    {
        SaveMetaProfileData(0);
        SaveMetaProfileData(1);
    }

    public void SaveMetaProfileData(int fileCopyNumber)
    {
    }

    public void LoadMetaProfileData()
    {
        bool corruptedFile;
        // Copy 1 is read only when copy 0 reports it is corrupted.
        LoadMetaProfileData(0, out corruptedFile);
        if (corruptedFile)
        {
            LoadMetaProfileData(1, out corruptedFile);
        }
    }

    public void LoadMetaProfileData(int fileCopyNumber, out bool corruptedFile)
    {
        corruptedFile = false;
    }

    // Lee un fichero XML y devuelve la copia sin encriptar o sin XML encriptado
    private string DecryptXML(string aFileName)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver set, external DTDs and entities in save files are never fetched.
        doc.XmlResolver = null;
        doc.Load(aFileName);
        XmlElement profileDataNode = doc.DocumentElement;

        //Is encrypted if has only one child
        if (profileDataNode.ChildNodes.Count <= 1)
        {
            // Puts the decrypted markup back under the root, so the caller gets the same OuterXml
            // shape whether the file was encrypted or not.
            profileDataNode.InnerXml = Decrypt(profileDataNode.InnerText);
        }
        return profileDataNode.OuterXml;
    }

    // Lee un fichero XML y mira si está sin encriptar, en ese caso lo encripta y lo vuelve a escribir
    // encriptado
    private void EncryptXML(string aFileName)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(aFileName);
        XmlElement profileDataNode = doc.DocumentElement;

        //Is encrypted if has only one child
        if (profileDataNode.ChildNodes.Count > 1)
        {
            string encrypted = Encrypt(profileDataNode.InnerXml);
            // Clears the child elements before putting the ciphertext in place. After this the
            // root holds one text node, which matches the "encrypted" test in DecryptXML.
            profileDataNode.RemoveAll();
            profileDataNode.InnerText = encrypted;
            doc.Save(aFileName);
        }
    }


    // Recibe un texto a encriptar usando la clave de la cadena
    // y devuelve el texto encriptado
    private string Encrypt(string toEncrypt)
    {
        // Builds an AES key (Rijndael with the default 128-bit block) from the UTF-8 bytes of the
        // string, so the string must stay exactly 32 bytes long in UTF-8 to give a 256-bit key.
        // Decrypt uses the same string, so both must change together or older files can no longer
        // be read.
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("REPLACE_WITH_32_CHAR_SECRET_KEY!");
        byte[] DataArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        // ECB mode takes no IV, so the same plaintext always gives the same ciphertext and nothing
        // besides the key needs storing. Decrypt must use the same mode and padding.
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateEncryptor();
        byte[] encryptedBytes = cTransform.TransformFinalBlock(DataArray, 0, DataArray.Length);

        // Base64 keeps the ciphertext as plain text, so it can be stored as the InnerText of the
        // root XML element.
        return Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
    }

    // Recibe un texto a desencriptar usando la clave de la cadena
    // y devuelve el texto desencriptado
    private string Decrypt(string toDecrypt)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("REPLACE_WITH_32_CHAR_SECRET_KEY!");
        // Input that is not valid Base64 throws FormatException. A wrong key or damaged bytes
        // usually fail the PKCS7 padding check with a CryptographicException. Neither exception is
        // caught here.
        byte[] DataArray = Convert.FromBase64String(toDecrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateDecryptor();
        byte[] decryptedBytes = cTransform.TransformFinalBlock(DataArray, 0, DataArray.Length);

        return Encoding.UTF8.GetString(decryptedBytes);
    }
}
