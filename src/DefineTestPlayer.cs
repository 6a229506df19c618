/*
 * Shared enumerations and two small serializable types that name the game's UI buttons and
 * screens, modes, road and crossing pieces, navigation icons, failure reasons, sound effects,
 * languages and task kinds. They carry no behaviour, and every member takes its implicit ordinal
 * starting at 0.
 */
using System;

public enum ButtonClickType
{
	MainMenu,
	StartGame,
	Restart,
	Pause,
	Resume,
	Revive,
	State,
	ChoiseCar,
	NextTask
}

/// <summary>
/// Marked Serializable so Unity can store it in serialized fields; index picks a colour and isLock
/// flags it as locked.
/// </summary>
[Serializable]
public struct CarColorProperty
{
	public int index;
	public bool isLock;
}

public enum CarGameOverType
{
	Wall,
	Obstacle,
	CarObstacle,
	TrafficLight,
	Quit
}

public enum CrossingType
{
	FreeWayExit,
	SimpleWayFork1,
	SompleWayFork2,
	RenzixingFork,
	Qiao
}

[Serializable]
public enum DriveType
{
	RearWheelDrive,
	FrontWheelDrive,
	AllWheelDrive
}

public enum GameModeType
{
	EndlessMode,
	TaskMode,
	FreeMode
}

public enum GameModelState
{
	TaskModel,
	FreeModel
}

public enum GameUIState
{
	MainMenu,
	InGame,
	EndGame,
	Pause,
	Revive
}

public enum MainSceneUIState
{
	Home,
	Carport,
	GameModel
}

public enum NavigationIconType
{
	FreeWayExitStraight,
	FreeWayExitTurnRight,
	SimpleWayFork1Straight,
	SimpleWayFork1TurnRight,
	SimpleWayFork2Straight,
	SimpleWayFork2TurnRight,
	RenzixingForkStraight,
	RenzixingForkLeft,
	QiaoStraight,
	QiaoLeft,
	QiaoRight
}

public enum PlayerControlDirection
{
	LEFT,
	RIGHT
}

public enum ReverseDirection
{
	ReverseStraight,
	ReverseLeft,
	ReverseRight
}

public enum RoadNameType
{
	RoadStraight,
	RoadFencha,
	RoadLiJaoQiao
}

public enum RoadType
{
	MainStright,
	MainArc57,
	MainArcReversed57,
	MainSArc,
	MainArcSunnel,
	MainQiao,
	MainExit,
	SimpleFencha3,
	SimpleFencha4,
	SimpleRenxing,
	SimpleStraight,
	SimpleHuiche
}

public enum RotateDirection
{
	Left,
	Right
}

public enum ShouldTurnDirection
{
	GoStraight,
	TurnLeft,
	TurnRight
}

public enum SoundEffects
{
	CoinSoundEffect,
	GameOverSoundEffect,
	CountdownEffect,
	NoticeEffect
}

/// <summary>
/// This global type has the same name as UnityEngine.SystemLanguage, so code that also imports
/// UnityEngine must qualify the Unity type, as XQPluginsInit.getAppLanguage does. That mapping only
/// ever yields JP, KO or EN.
/// </summary>
public enum SystemLanguage
{
	EN,
	CN,
    KO,
    JP,
}

public enum TaskOverType
{
	TimeupType,
	Notfollowingthenavigation,
	CarCrash
}

public enum TaskType
{
	/// <summary>
	/// Null is 0, so a TaskType field that was never assigned reads as Null.
	/// </summary>
	Null,
	Distance,
	Time,
	TimeAndDistance
}
