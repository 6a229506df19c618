/*
 * A lazily created singleton that bundles settings, vehicle data, game mode and gold. The
 * constructor checks a PlayerPrefs flag: on a first run it applies defaults and writes them out,
 * otherwise it reads them back. Settings and game mode live in PlayerPrefs, while vehicle data
 * goes to a file under persistentDataPath through ObjToByte.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{ 
    private const string IsFirstRunStr = "SystemProperty.isFirstRun";
    private static GameData instance = null;
    public static GameData Instance()
	{
		if(instance == null)
		{
			instance = new GameData() ;
		}
		return instance ;
	}

    public SystemProperty systemProperty;
    public VehicleDataManager vehicleDataManager;
    public GameModeController gameModeController;
    public GoldSystem goldSystem;
    public bool isFirstRun = true;

    /// <summary>
    /// Built once, when the class is first used. ReadVehicleData and SaveVehicleData share this one
    /// file.
    /// </summary>
    private static string vehicleDataManagerSavePath = Application.persistentDataPath+"/VehicleDataManager.Rec";

    /// <summary>
    /// 初始化, 游戏第一次加载
    /// </summary>
    private GameData()
    { 
        systemProperty = new SystemProperty();
        vehicleDataManager = new VehicleDataManager();
        gameModeController = new GameModeController();
        goldSystem = new GoldSystem();
        // A missing key reads as 0, so a fresh install counts as a first run. The constructor
        // never writes the flag; only setFirstRun does.
        isFirstRun = PlayerPrefs.GetInt(IsFirstRunStr)==0?true:false;
        if(isFirstRun == true)
        {
            systemProperty.Init();
            vehicleDataManager.Init();
            this.SaveSystemProperty();
            this.SaveVehicleData();
            this.SaveGameModeType();
        }
        else
        {
            this.ReadSystemProperty();
            this.ReadVehicleData();
            this.ReadGameModeType();
            // ReadVehicleData replaced the manager built above, so the selection is set on the
            // loaded manager and starts at its current vehicle.
            vehicleDataManager.ChoiseVehicle = vehicleDataManager.CurrentVehicle;
        }
    }

    public void setFirstRun(bool first)
    {
        isFirstRun = first;
        // The flag is stored inverted: true is written as 0, which matches the 0-means-first-run
        // test in the constructor.
        PlayerPrefs.SetInt(IsFirstRunStr, isFirstRun ? 0:1);
    }

    public void SaveVehicleData()
    {
        ObjToByte.SaveToLocal<VehicleDataManager>(vehicleDataManager, vehicleDataManagerSavePath);
    }

    public void ReadVehicleData()
    {
        vehicleDataManager = ObjToByte.ReadFromLocal<VehicleDataManager>(vehicleDataManagerSavePath);
    }

    public void SaveSystemProperty()
    {
        // Booleans are saved as 1 or 0, and the language is saved as its integer value.
        PlayerPrefs.SetInt(systemProperty.IsSoundOpenStr,systemProperty.IsSoundOpen?1:0);
        PlayerPrefs.SetInt(systemProperty.IsMusicOpenStr, systemProperty.IsMusicOpen ? 1 : 0);
        PlayerPrefs.SetInt(systemProperty.LanguageStr, (int)systemProperty.Language);
        PlayerPrefs.SetString(systemProperty.CurrentVersionStr,systemProperty.CurrentVersion);
    }

    public void ReadSystemProperty()
    {
        // Any nonzero value reads as true. A missing key reads as 0, so it gives false.
        systemProperty.IsSoundOpen = PlayerPrefs.GetInt(systemProperty.IsSoundOpenStr)==0?false:true;
        systemProperty.IsMusicOpen = PlayerPrefs.GetInt(systemProperty.IsMusicOpenStr)==0?false:true;
        systemProperty.Language =(SystemLanguage) PlayerPrefs.GetInt(systemProperty.LanguageStr);
        systemProperty.CurrentVersion = PlayerPrefs.GetString(systemProperty.CurrentVersionStr);
    }

    public void SaveGameModeType()
    {
        PlayerPrefs.SetInt(gameModeController.gameModeSaveString, (int)gameModeController.CarGameModeType);
    }

    /// <summary>
    /// Sets the mode on the controller first, then saves it under the same key as the parameterless
    /// overload.
    /// </summary>
    public void SaveGameModeType(GameModeType gameModeType)
    {
        gameModeController.CarGameModeType = gameModeType;
        PlayerPrefs.SetInt(gameModeController.gameModeSaveString, (int)gameModeController.CarGameModeType);
    }

    public void ReadGameModeType()
    {
        // A missing key gives 0, which is the enum's first value.
        gameModeController.CarGameModeType = (GameModeType)PlayerPrefs.GetInt(gameModeController.gameModeSaveString);
    }
}
