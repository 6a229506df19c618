/// <summary>
/// Enumerations for an iOS native bridge, covering Game Center collections, invites, matches and
/// turn-based status, dialog results, gallery formats, image sources, device idiom, social actions
/// and providers, music playback and cloud-service authorisation. Most members take implicit
/// ordinals, but several set explicit numbers that differ from their declaration position. Casting
/// those to int yields the assigned number, not the position.
/// </summary>
public enum GK_CollectionType
{
	/// <summary>
	/// GLOBAL is declared first but equals 1, and FRIENDS equals 0.
	/// </summary>
	GLOBAL = 1,
	FRIENDS = 0
}

public enum GK_InviteRecipientResponse
{
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}

public enum GK_MatchSendDataMode
{
	RELIABLE,
	UNRELIABLE
}

public enum GK_MatchType
{
	TurnBased,
	RealTime
}

public enum GK_PhotoSize
{
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}

public enum GK_PlayerConnectionState
{
	Unknown,
	Connected,
	Disconnected
}

public enum GK_TimeSpan
{
	/// <summary>
	/// The numbers run in reverse of declaration order: TODAY is 0, WEEK is 1 and ALL_TIME is 2.
	/// </summary>
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum GK_TurnBasedMatchOutcome
{
	None,
	Quit,
	Won,
	Lost,
	Tied,
	TimeExpired,
	First,
	Second,
	Third,
	Fourth
}

public enum GK_TurnBasedMatchStatus
{
	Unknown,
	Open,
	Ended,
	Matching
}

public enum GK_TurnBasedParticipantStatus
{
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}

public enum IOSDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}

public enum IOSGalleryLoadImageFormat
{
	PNG,
	JPEG
}

public enum ISN_ImageSource
{
	Library,
	Album,
	Camera
}

public enum ISN_InterfaceIdiom
{
	/// <summary>
	/// Undefined is -1, so it sits below the two real idioms instead of after them.
	/// </summary>
	Phone = 0,
	Pad = 1,
	Undefined = -1
}

public enum ISN_SoomlaAction
{
	UPDATE_STATUS,
	UPDATE_STORY,
	UPLOAD_IMAGE,
	GET_CONTACTS,
	GET_FEED
}

public enum ISN_SoomlaEvent
{
	/// <summary>
	/// Numbering starts at 1, so default(ISN_SoomlaEvent), which is 0, matches no named member.
	/// </summary>
	STARTED = 1,
	FINISHED = 2,
	CANCELLED = 3,
	FAILED = 4
}

public enum ISN_SoomlaProvider
{
	FACEBOOK,
	FOURSQUARE,
	GOOGLE,
	LINKEDIN,
	MYSPACE,
	TWITTER,
	YAHOO,
	SALESFORCE,
	YAMMER,
	RUNKEEPER,
	INSTAGRAM,
	FLICKR
}

public enum ISN_SwipeDirection
{
	Up,
	Down,
	Left,
	Right
}

public enum MP_MusicPlaybackState
{
	Stopped,
	Playing,
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
}

public enum MP_MusicRepeatMode
{
	Default,
	None,
	One,
	All
}

public enum MP_MusicShuffleMode
{
	Default,
	Off,
	Songs,
	Albums
}

public enum SA_EditorNotificationType
{
	Message,
	Achievement,
	Leaderboards,
	Error
}

public enum SK_CloudServiceAuthorizationStatus
{
	NotDetermine,
	Denied,
	Restricted,
	Authorized
}

public enum SK_CloudServiceCapability
{
	/// <summary>
	/// MusicCatalogPlayback (1) and AddToCloudMusicLibrary (256) occupy distinct bits, so they can
	/// be combined with | and tested with &amp;. None (0) means neither bit is set.
	/// </summary>
	None = 0,
	MusicCatalogPlayback = 1,
	AddToCloudMusicLibrary = 256
}
