/*
 * Keeps the player's current and furthest-reached checkpoints as act, chapter and zone, and
 * mirrors them in PlayerPrefs under six integer keys. LoadPlayerProgression reads the furthest
 * checkpoint first, and reads the current one only if a save exists. SetCurrenCheckPoint and
 * ResetCheckpoints write all six keys through UpdateSaveData_Checkpoints, which only marks the
 * data dirty; the explicit PlayerPrefs.Save call happens only in Save. Each stored value is the
 * enum value plus a fixed offset (128 for act, 256 for chapter, 512 for zone), and loading
 * subtracts the offset again.
 */
using Synobex;
using UnityEngine;

public class SaveManager {
    private const string save_actMax = "MH22700";
    private const string save_chapterMax = "MP21701";
    private const string save_zoneMax = "MY24772";
    private const string save_act = "XH22700";
    private const string save_chapter = "XP21701";
    private const string save_zone = "XY24772";
    /// <summary>
    /// Gates every Logger.Info call; it starts false, so nothing is logged unless the value is
    /// changed.
    /// </summary>
    private bool logDebug = false;
    /// <summary>
    /// UpdateSaveData_Checkpoints sets this and Save clears it, so Save skips PlayerPrefs.Save when
    /// nothing has changed since the last flush.
    /// </summary>
    private bool isDirty = false;

    internal SaveManager() { }
    /// <summary>
    /// The static constructor delays creating the instance until Instance is first read, and the
    /// runtime's type initialization creates it only once.
    /// </summary>
    private class Nested {
        static Nested() { }
        internal static readonly SaveManager instance = new SaveManager();
    }
    internal static SaveManager Instance {
        get {
            return Nested.instance;
        }
    }
    /// <summary>
    /// False when nothing is stored or the stored furthest checkpoint is the starting one; Save
    /// sets it true and ResetCheckpoints sets it false again.
    /// </summary>
    internal bool hasSaveGame { get; private set; }
    internal Act maxAct { get; private set; }
    internal Chapter maxChapter { get; private set; }
    internal Zone maxZone { get; private set; }
    internal Act currentAct { get; private set; }
    internal Chapter currentChapter { get; private set; }
    internal Zone currentZone { get; private set; }

    internal void LoadPlayerProgression() {
        LoadMaxCheckpoint();
        if (hasSaveGame) {
            LoadCurrentCheckpoint();
        } else {
            // Without a save, the current checkpoint copies the furthest one, which at this point
            // is the starting checkpoint.
            currentAct = maxAct;
            currentChapter = maxChapter;
            currentZone = maxZone;
        }
    }
    private void LoadMaxCheckpoint() {
        // The default of -1 marks a missing key, and any negative value falls back to the starting
        // checkpoint.
        int val = PlayerPrefs.GetInt(save_actMax, -1);
        if (val < 0) {
            maxAct = Act.HatcheriaD;
            maxChapter = Chapter.SlaveryGrotto;
            maxZone = Zone.Level0;
            hasSaveGame = false;
            return;
        }

        // Undoes the offset: a stored 131 becomes act value 3.
        maxAct = (Act)(val - 128);
        val = PlayerPrefs.GetInt(save_chapterMax, 0);
        maxChapter = (Chapter)(val - 256);
        val = PlayerPrefs.GetInt(save_zoneMax, 0);
        maxZone = (Zone)(val - 512);

        // A stored checkpoint equal to the start counts as no saved game.
        if (maxAct == Act.HatcheriaD && maxChapter == Chapter.SlaveryGrotto && maxZone == Zone.Level0) {
            hasSaveGame = false;
        } else {
            hasSaveGame = true;
        }
        if (logDebug) {
            Logger.Info("|| SAVE MANAGER => Loaded Max Checkpoint: " + maxAct + " " + maxChapter + " " + maxZone);
        }
    }
    /// <summary>
    /// Uses the same offsets as the furthest-checkpoint keys, so both pairs decode the same way.
    /// </summary>
    private void LoadCurrentCheckpoint() {
        int val = PlayerPrefs.GetInt(save_act, 0);
        currentAct = (Act)(val - 128);
        val = PlayerPrefs.GetInt(save_chapter, 0);
        currentChapter = (Chapter)(val - 256);
        val = PlayerPrefs.GetInt(save_zone, 0);
        currentZone = (Zone)(val - 512);
        if (logDebug) {
            Logger.Info("|| SAVE MANAGER => Loaded Current Checkpoint: " + currentAct + " " + currentChapter + " " + currentZone);
        }
    }
    internal void SetCurrenCheckPoint(Button_Checkpoint buttonChecktpoin) {
        SetCurrenCheckPoint(buttonChecktpoin.act, buttonChecktpoin.chapter, buttonChecktpoin.zone);
    }
    internal void SetCurrenCheckPoint(CheckPointId checkpoinId) {
        SetCurrenCheckPoint(checkpoinId.GetAct(), checkpoinId.GetChapter(), checkpoinId.GetZone());
    }
    /// <summary>
    /// The current checkpoint always takes the new values, while the furthest one moves only when
    /// the new checkpoint is strictly ahead; the written keys are not flushed here.
    /// </summary>
    private void SetCurrenCheckPoint(Act newAct, Chapter newChapter, Zone newZone) {
        currentAct = newAct;
        currentChapter = newChapter;
        currentZone = newZone;
        if (logDebug) {
            Logger.Info("|| SAVE MANAGER => SET Current Checkpoint: " + currentAct + " " + currentChapter + " " + currentZone);
        }
        if (IsHigherThanMaxCheckpoint(currentAct, currentChapter, currentZone)) {
            if(logDebug) {
                Logger.Info("|| SAVE MANAGER => New Max Checkpoint");
            }
            maxAct = currentAct;
            maxChapter = currentChapter;
            maxZone = currentZone;
        }

        UpdateSaveData_Checkpoints();
    }

    /// <summary>
    /// Removes every PlayerPrefs key, not just these six, and flushes the change; the in-memory
    /// checkpoints and hasSaveGame keep their values.
    /// </summary>
    internal void DeleteSaveData() {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    internal void ResetCheckpoints() {
        if (logDebug) {
            Logger.Info("|| SAVE MANAGER => Reset save data");
        }
        maxAct = Act.HatcheriaD;
        maxChapter = Chapter.SlaveryGrotto;
        maxZone = Zone.Level0;
        currentAct = Act.HatcheriaD;
        currentChapter = Chapter.SlaveryGrotto;
        currentZone = Zone.Level0;
        UpdateSaveData_Checkpoints();
        // Flushed at once, so the reset persists without a later Save call. The starting
        // checkpoint alone is no saved game.
        Save();
        hasSaveGame = false;
    }
    internal void UpdateSaveData_Checkpoints() {
        if(logDebug) {
            Logger.Info("|| SAVE MANAGER => Update Save Data");
        }
        // These offsets must match the subtractions in LoadMaxCheckpoint and
        // LoadCurrentCheckpoint.
        PlayerPrefs.SetInt(save_actMax, 128 + (int)maxAct);
        PlayerPrefs.SetInt(save_chapterMax, 256 + (int)maxChapter);
        PlayerPrefs.SetInt(save_zoneMax, 512 + (int)maxZone);
        PlayerPrefs.SetInt(save_act, 128 + (int)currentAct);
        PlayerPrefs.SetInt(save_chapter, 256 + (int)currentChapter);
        PlayerPrefs.SetInt(save_zone, 512 + (int)currentZone);
        isDirty = true;
    }
    internal void Save() {
        if (!isDirty) {
            return;
        }

        if (logDebug) {
            Logger.Info("|| SAVE MANAGER => Saving");
        }
        PlayerPrefs.Save();
        hasSaveGame = true;
        isDirty = false;
    }
    /// <summary>
    /// Compares by enum value: the act first, then the chapter, then the zone. Example: with the
    /// same act, a chapter one higher and a lower zone gives true, because the chapter decides
    /// before the zone is checked. An exact match gives false.
    /// </summary>
    internal bool IsHigherThanMaxCheckpoint(Act act, Chapter chapter, Zone zone) {
        if (act > maxAct) {
            return true;
        } else if (act < maxAct) {
            return false;
        }
        if (chapter > maxChapter) {
            return true;
        } else if (chapter < maxChapter) {
            return false;
        }
        if (zone > maxZone) {
            return true;
        } else if (zone < maxZone) {
            return false;
        }
        return false;
    }
}
