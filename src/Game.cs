/*
 * Holds the state of the game's main Unity component; no methods are declared. Most public fields
 * are references to UI, audio, sprite and prefab objects, filled in through the Unity Inspector.
 * Private fields, static fields, Dictionary fields and System.Object fields are not serialized by
 * Unity. They keep their language defaults (0, false or null) until code assigns them; the few
 * fields with an initializer keep that value instead. The class ends with a native function import
 * that passes one string to a symbol linked into the player.
 */
using UnityEngine;
using System.Runtime.InteropServices;	// Needed for stuff to communicate with Native SDKs.
using System;
using System.Collections.Generic;
using UnityEngine.UI;	// Allows us to use UI.
using UnityEngine.Networking;

[Serializable]
public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every Game instance for the life of the script domain.
	/// Unity's serializer skips static fields, so this is never filled from the Inspector.
	/// </summary>
	public static Menus Menu;
	public Text JournalHistoryText;
	public GameObject CrewNotification;
	public GameObject ProfileRateReward;
	
	public AudioClip[] Songs;
	public AudioSource PopupSource, PopSource;
	public AudioSource MenuMusic;
	/// <summary>
	/// Private and not serialized, so it starts at 0 each time the component is created and is not
	/// saved with the scene.
	/// </summary>
	int PreviousSong;
	
	public AudioSource AudioBattle, AudioBattleEnded;
	public AudioSource AudioFanfare;
	public AudioSource AudioStampede;

	/// <summary>
	/// The private index shares this line with the public array but is a separate field. It starts
	/// at 0 and resets whenever the component is created; the Inspector value of the array does not
	/// affect it.
	/// </summary>
	public AudioSource[] CreateSources;	int CreateSourceIndex;
	public AudioClip[] CreateClips;

	public AudioClip[] BuildingClips;

	public AudioSource PlunderSource, NotificationSource;

	public AudioClip[] TrumpetClips;
	/// <summary>
	/// Same pattern as CreateSources: the Inspector fills the public array, and the private index
	/// beside it starts at 0.
	/// </summary>
	public AudioSource[] TrumpetSources;	int TrumpetSourceIndex;

	/// <summary>
	/// Three separate arrays declared on one line, each assigned on its own in the Inspector;
	/// nothing in the declaration ties their lengths together.
	/// </summary>
	public RectTransform[] BackdropForegrounds, BackdropMiddlegrounds, BackdropSkies;
	
	public RectTransform TopPanel;
	public GameObject TopPanelTopTabs;
	
	public Canvas TheCanvas;
	public RectTransform TheCanvasRect;
	public Image TheCanvasImage;
	
	public Text TapBannerTitle;
	public Text TapBannerRuler;
	public Text TapBannerRank;
	public RectTransform TapBannerRankFill;

	int CrewMembersLimit;
	int CrewIconsNumber;
	public Sprite[] CrewIcons;
	public Sprite[] TraderImages;

	/// <summary>
	/// Static and a Dictionary, so Unity serializes it in neither way. It stays null until code
	/// assigns it, and once assigned it is shared by every Game instance.
	/// </summary>
	public static Dictionary<string, CivObj> civData;
	
	public GameObject PurchaseRowPopulation;
	/// <summary>
	/// Private and null until code creates it. IAPAmounts two lines down is also private, so it
	/// starts null as well; only TradeIAPImages between them comes from the Inspector.
	/// </summary>
	List<RowData> IAPRows;
	public Sprite[] TradeIAPImages;
	int[] IAPAmounts;

	/// <summary>
	/// Private run-state values that start at their defaults: null for the string, 0 for the
	/// counters and Happiness, and false for SeenWonder.
	/// </summary>
	private string CivName;
	private int TradeCounter;
	private int Trades;
	private int Zombies;
	private int EnemiesSlain;
	private int AttackCounter;
	private int OpenGraves;
	private float Happiness;
	private int CrewMembers;
	private int RaidTargetMax;
	private bool SeenWonder;

	/// <summary>
	/// These CivObj lists, down to HaveTimers, are private and not serialized. Each is null until
	/// code creates it, so reading one before that throws NullReferenceException.
	/// </summary>
	List<CivObj> resourceData;
	List<CivObj> buildingData;
	List<CivObj> upgradeData;
	List<CivObj> powerData;
	List<CivObj> unitData;
	List<CivObj> achData;
	List<CivObj> sackable;
	List<CivObj> lootable;
	List<CivObj> killable;
	List<CivObj> HaveTimers;

	Crew YourCrew;
	WonderClass wonder;
	/// <summary>
	/// Nine GameObjects named for the same nine resources as the nine Image fields on the next
	/// line. Each set is assigned one by one in the Inspector.
	/// </summary>
	public GameObject ChooseWonderFood, ChooseWonderWood, ChooseWonderStone, ChooseWonderSkins, ChooseWonderHerbs, ChooseWonderOre, ChooseWonderLeather, ChooseWonderMetal, ChooseWonderPiety;
	public Image WonderChosenFood, WonderChosenWood, WonderChosenStone, WonderChosenSkins, WonderChosenHerbs, WonderChosenOre, WonderChosenLeather, WonderChosenMetal, WonderChosenPiety;
	public GameObject BuildingsPrestigeMenu;
	public Button BuildingsPrestigeButton;
	
	TraderClass trader;
	RaidingClass raiding;

	bool FinishedStarting;

	/// <summary>
	/// Public and static, so any code can read or change this one shared value without a Game
	/// reference. It starts at 0 and is not serialized.
	/// </summary>
	public static int ReVerifySubtraction;
	
	private bool EnteringPopupName;
	int CurrentGoal;
	bool ForceSpecialResource;

	public ScrollRect ProfileScrollRect;
	public GameObject ProfileGoal;
	public Text ProfileGoalText, ProfileLogText;

	List<string> ProfileLog;

	float ForegroundMoveSpeed;

	public GameObject CustomPopupMenu;
	public Animation CustomPopupMenuAnimation;
	public Button CustomPopupButton0, CustomPopupButton1;
	public Text CustomPopupButton0Text, CustomPopupButton1Text, CustomPopupText;
	public Button CustomPopupExit;

	public GameObject CustomLoadingMenu;
	public Animation CustomLoadingMenuAnimation;
	public Text CustomLoadingText;
	public Button CustomLoadingExit;
	public Text CustomLoadingMatchText;
	/// <summary>
	/// Declares a nested delegate type that takes a bool. The callback field on the next line is
	/// typed Action&lt;int&gt; instead, so any handler stored there takes an int argument.
	/// </summary>
	public delegate void CustomPopupCallbackDelegate(bool success);
	public Action<int> CustomPopupCallback;
	public InputField CustomPopupNameEntry;
	public Text CustomPopupNameEntryText;
	public Text CustomPopupNameEntryPlaceholder;
	public GameObject CustomPopupGold;

	/// <summary>
	/// Private string; it starts null, not empty, until code assigns it.
	/// </summary>
	string SavePiece;
	int AsyncRaidSessionCounter;
	int EvilRaidSessionTrigger;

	string AsyncRaidPlayerName;
	string AsyncRaidCivName;
	string AsyncRaidTag;
	int AsyncRaidIcon;

	bool EvilRaid;

	int CrewBonusPercentage;

	public GameObject CrewBoardsConquestBanner;
	public GameObject CrewBoardsCareerBanner;
	public GameObject CrewOutMenu;
	public GameObject CrewInMenu;
	public GameObject CrewKickMenu;
	public GameObject CrewMottoMenu;
	public InputField CrewMottoSubmitBox;
	public GameObject CrewLoadingWheel;
	public Button CrewSearchButton, CrewSearchCancelButton;
	public InputField CrewSearchInput;
	public Text CrewBoardsConquestEnds;
	public InputField CreateCrewName;
	public Text CreateCrewNameError;
	public InputField CreateCrewTag;
	public Text CreateCrewTagTitle;
	public Text CreateCrewTagError;
	public InputField CreateCrewMotto;
	public Text CreateCrewMottoTitle;
	public Toggle CreateCrewPrivacy;
	public Text CreateCrewPrivacyTitle;
	public Button CreateCrewIcon;
	public Text CreateCrewIconTitle;
	public Text CrewCreateIconTag;
	public Image CreateCrewIconImage;
	public GameObject CrewChooseIconMenu;
	public GameObject CrewCreateMenu;
	public GameObject CrewJoinMenu;
	public GameObject CrewBoardsMenu;
	public Button CrewCreateButton;
	public Text CrewCreateButtonText;
	public Text CrewCreateRequirement;
	public GameObject MyCrewMenu;
	public GameObject MyCrewMembersRow;
	public Button MyCrewKickButton;
	public Button MyCrewMottoButton;
	public Button MyCrewLeaveButton;
	public Text MyCrewTag, MyCrewName, MyCrewDescription;
	public Text MyCrewMembersValue;
	public Text MyCrewInviteCodeValue;
	public Image MyCrewIcon;
	public Text MyCrewTrophies, MyCrewSkulls;
	public Text MyCrewProductionValue, MyCrewProductionFormula;
	public RectTransform MyCrewMessageParent;
	public Text MyCrewMessage;
	public Text MyCrewMessage2;
	public RectTransform MyCrewMessageRect;
	public RectTransform MyCrewMessageRect2;
	int CrewPietyRequirement;
	List<Crew> ParsedUnfilledCrew;
	/// <summary>
	/// A field initializer runs when the instance is constructed. Because the field is private and
	/// not serialized, nothing overwrites it, so it starts at 60 rather than 0.
	/// LastConquestBoardUpdate and LastCareerBoardUpdate below start at 60 the same way.
	/// </summary>
	int TimeSinceLastCrewButton = 60;
	bool ViewingSearchResults;
	List<Crew> SearchedCrews;
	List<Crew> ListedCrews;
	List<Crew> UnfilledCrews;
	public RectTransform PurchaseRowCrewJoinPurchaseCenter, PurchaseRowCrewJoinMessageMask;
	bool NeedToSubtractCost;
	int LastConquestBoardUpdate = 60;
	int LastCareerBoardUpdate = 60;
	List<Crew> TopCrews;
	int BoardToShow;
	int LastConquestRank;
	int LastCareerRank;
	List<Crew> LastConquestMessage;
	List<Crew> LastCareerMessage;
	/// <summary>
	/// Starts at 0 like the other private counters here, because it has no initializer.
	/// </summary>
	int ConquestSecondsRemaining;

	public Sprite CrewBoardsTrophiesBox, CrewBoardsSkullsBox;
	bool CrewNameApproved;
	bool CrewTagApproved;
	int CreateCrewIconIndex;
	public Image CrewCreateIconBadge;
	int SkullsFromRaid;
	int TrophiesFromRaid;

	/// <summary>
	/// Nested class with a name and two int bounds. It has no Serializable attribute, so Unity does
	/// not serialize instances of it even when they sit in a public field.
	/// </summary>
	public class civSize { public string name; public int min_pop; public int max_pop; }
	/// <summary>
	/// Private array of civSize, null until code creates and fills it.
	/// </summary>
	civSize[] civSizes;


	PopulationClass population;

	int SaveCounter;
	int MasterCounter;
	int TimeSinceLastAd;
	int TimeSinceLastRewardedVideo;
	/// <summary>
	/// Private int counters that all start at 0 and are not saved with the scene.
	/// </summary>
	int AsyncRaidDataGrabCounter;

	public Text ProfileFriendCode;
	int RaidButtonsActiveTime;
	public GameObject PurchaseRowBuildingPrefab;
	public GameObject PurchaseRowIAPPrefab;
	public GameObject PurchaseRowUnitPrefab;
	public GameObject PurchaseRowConquestPrefab;

	public GameObject BuildingsPanePanel;
	public GameObject PopulationPanePanel;
	public GameObject ConquestPanePanel;
	/// <summary>
	/// Public, but Unity does not serialize Dictionary fields. It is not shown in the Inspector and
	/// stays null until code assigns it.
	/// </summary>
	public Dictionary<string,RowData> Rows;
	GameObject LabourerRow;
    /// <summary>
    /// Unlike the public UI fields, these private arrays of buttons, texts, images and row objects
    /// are not serialized. Each stays null until code creates or fills it at runtime.
    /// </summary>
    private Button[] CrewKickButtons;
    private Text[] CrewKickButtonTexts;
    private GameObject[] CrewBoardsRows;
    private Text[] CrewBoardsNumbers;
    private Text[] CrewBoardsNames;
    private Text[] CrewBoardsValues;
    private Image[] CrewBoardsValueBoxes;
    private Image[] CrewBoardsIcons;
    private Text[] CrewBoardsTags;
    private GameObject[] JoinCrewRows;
    private Text[] JoinCrewTops;
    private Text[] JoinCrewTops2;
    private Text[] JoinCrewNames;
    private Image[] JoinCrewIcons;
    private Text[] JoinCrewMembers;
    private Text[] JoinCrewTrophies;
    private Text[] JoinCrewSkulls;
    private Text[] JoinCrewTags;
    private Image[] MyCrewMemberRows;
    private Text[] MyCrewMembersNames;
    private Text[] MyCrewMembersSkulls;
    private Text[] MyCrewMembersTrophies;
    public GameObject PurchaseRowCrewJoin;
	
	public GameObject ConquestSpriteSoldier;
	public GameObject ConquestSpriteArcher;
	public GameObject ConquestSpriteKnight;
	public GameObject ConquestSpriteDragon;
	public GameObject ConquestDust;
	public RectTransform ConquestSpritePanel;
	/// <summary>
	/// The list and the RectTransform and Image arrays here are private and start null. Only the
	/// prefab fields and ConquestSpritePanel above come from the Inspector.
	/// </summary>
	List<RectTransform> ConquestSpritesAll;
	RectTransform[] ConquestSpriteSoldiers;
	RectTransform[] ConquestSpriteArchers;
	RectTransform[] ConquestSpriteKnights;
	RectTransform[] ConquestSpriteDragons;
	RectTransform[] ConquestDustRects;
	Image[] ConquestDustImages;

	public RectTransform BuildingSpritePane;
	/// <summary>
	/// Maps a string key to an array of RectTransforms. It is private and not serialized, so it is
	/// null until code builds it.
	/// </summary>
	Dictionary<string,RectTransform[]> BuildingSpriteDictionary;
	List<RectTransform> BuildingSpritesAll;
	
	public GameObject BackdropBuildingApothecary;
	public GameObject BackdropBuildingArmory;
	public GameObject BackdropBuildingBarn;
	public GameObject BackdropBuildingBarracks;
	public GameObject BackdropBuildingCave;
	public GameObject BackdropBuildingGraveyard;
	public GameObject BackdropBuildingHouse;
	public GameObject BackdropBuildingHut;
	public GameObject BackdropBuildingMansion;
	public GameObject BackdropBuildingRange;
	public GameObject BackdropBuildingSmithy;
	public GameObject BackdropBuildingStonestock;
	public GameObject BackdropBuildingTannery;
	public GameObject BackdropBuildingTemple;
	public GameObject BackdropBuildingTent;
	public GameObject BackdropBuildingWoodstock;

	public GameObject BackdropResourceFood;
	public GameObject BackdropResourceWood;
	public GameObject BackdropResourceStone;

	public GameObject BackdropUnitUnemployed;
	public Sprite[] BackdropUnitSprites;

	public GameObject BackdropBuildingStructure;

	/// <summary>
	/// Unity does not serialize System.Object fields, so this public field gets no Inspector value
	/// and starts null. LastCivSize, ForceTraderAppearance, IsUnity and ForceMobAttack are declared
	/// the same way.
	/// </summary>
	public System.Object SpecialistsEnabled;

	public Sprite DurationGoldIcon;
	public Sprite DurationVideoIcon;

	public GameObject UpgradesPanePanel;
	public GameObject TradePanePanel;
	public GameObject CrewPanePanel;
	
	public Sprite PurchaseIconConquest;
	public Sprite PurchaseIconTrade;
	public Sprite PurchaseIconUpgrade;
	public Sprite PurchaseIconCrew;
	
	public Text ResourceFoodValue;
	public Text ResourceWoodValue;
	public Text ResourceStoneValue;
	public Text ResourceSkinsValue;
	public Text ResourceLeatherValue;
	/// <summary>
	/// Four Text references declared on one line; each is still a separate Inspector slot.
	/// </summary>
	public Text ResourceOreValue, ResourceMetalValue, ResourceHerbsValue, ResourcePietyValue;
	public Sprite ResourceFoodImage;
	public Sprite ResourceWoodImage;
	public Sprite ResourceStoneImage;
	public Sprite ResourceSkinsImage;
	public Sprite ResourceLeatherImage;
	public Sprite ResourceOreImage, ResourceMetalImage, ResourceHerbsImage, ResourcePietyImage, ResourceGoldImage;

	public Text NetFood;
	public Text NetWood;
	public Text NetStone;

	public Text ResourceCrewBonusFood;
	public Text ResourceCrewBonusWood;
	public Text ResourceCrewBonusStone;
	public Text ResourceWonderBonusSkins;
	public Text ResourceWonderBonusLeather;
	public Text ResourceWonderBonusOre;
	public Text ResourceWonderBonusMetal;
	public Text ResourceWonderBonusHerbs;
	public Text ResourceWonderBonusPiety;

	public Text UnemployedPopulationValue;
	public Text UnemployedConquestValue;
	public Text UnemployedWonderValue;

	public Text ResourceGoldPopulationValue;
	public Text ResourceGoldBuildingsValue;
	public Text ResourceGoldUpgradesValue;
	public Text ResourceGoldTradeValue;
	public Text ResourceGoldConquestValue;

	public Text UpgradesPurchasedValue;
	public Image ResourceHappinessImage;
	public Text ResourceHappinessValue;
	public GameObject ResourceHappinessTitle;
	public Text ResourceCorpsesValue;
	public Text ResourceCatsValue;
	public Text ResourceSickValue;
	public Text ResourceGravesValue;
	public Text ResourceFreeLandValue;
	public Text ResourceWonderValue;
	public Text ResourceTrophiesValue;
	public Text ResourceSkullsValue;

	public GameObject BuildingLimits;
	public Text BuildingLimitFood;
	public Text BuildingLimitWood;
	public Text BuildingLimitStone;
	public Text ResourceTradesValue;
	
	int TotalLandHeld;

	/// <summary>
	/// Five public Button arrays declared together. Each is filled in the Inspector on its own, and
	/// their lengths can differ.
	/// </summary>
	public Button[] TopTabs1, TopTabs10, TopTabs100, TopTabs1000, TopTabs10000;
	public Sprite ButtonSquare, ButtonRoundBottomRight, ButtonRoundRight, ButtonGold, ButtonVideo;
	int Increment;
	
	public GameObject BuildingsCategoryTabsMenu;
	public GameObject PopulationCategoryTabsMenu;

	System.Object LastCivSize;
	string civType;

    public Text PurchaseRowPopulationTopValue;
    public GameObject PopulationUnemployedMenu;

	public Text PurchasedUpgrades;

	public GameObject StartWonderMenu;
	public GameObject WonderMenu;
	public GameObject WonderProgressText;
	public GameObject WonderProgressBar;
	public RectTransform WonderBarFill;
	public GameObject WonderCompletedMenu;
	public Text WonderChosenValue;
	
	public Text WonderProgressLimit;

	string SpecialResourceName;
	CivObj ObjectToSkipAfterConfirmation;
	int AmountAfterConfirmation;
		
	/// <summary>
	/// Private tuning values with no initializers, so each reads 0 until code assigns it.
	/// </summary>
	float TuneUnemployedScalar;
	float TuneUnemployedPower;
	float TuneUpgradeScalar;
	float TuneUpgradePower;
	float TuneBuildingScalar;
	float TuneBuildingPower;
	
		float TuneBuyMultiplier;
		/// <summary>
		/// Private int, 0 until assigned, and not saved with the scene.
		/// </summary>
		int ConquestWeek;

	float TuneArmySize;
	
	float TuneIAPTraderFrequency;
	float TuneGoldTraderFrequency;
	int TuneGoldTraderQuantity;
	float TuneTraderResourceScalar;
	float TuneRewardedVideoChance;
	int TuneRewardedVideoDelay;
	/// <summary>
	/// Two floats declared on one line; both start at 0.
	/// </summary>
	float TuneOfflineRaidKills, TuneOfflineRaidLoot;
	float TuneArmyScalar;
	float TuneAsyncRaidNotification;
	float TuneAsyncRaidSession;
	float TuneFarmerEfficiency;
	int TuneTutorial;
	float TuneResourceProduction;
	float TuneRaidPayoutLand;
	float TuneRaidPayoutResources;
	/// <summary>
	/// Private CivObj reference, null until code assigns it.
	/// </summary>
	CivObj RewardedVideoObject;
	int NotificationShortMinimum;
	int NotificationLongMinimum;
	int ConsecutiveStarvations;

	public GameObject ConquestEnemiesMenu;

	public GameObject RaidButtonMenu;
	public Button[] RaidButtons;
	public Text[] RaidButtonTexts;
	public Sprite[] ConquestRaidImages;
	public GameObject AttackersWolf, AttackersBandit, AttackersBarbarian;
	public Text AttackersWolfTitle, AttackersBanditTitle, AttackersBarbarianTitle;
	public Text AttackersWolfValue, AttackersBanditValue, AttackersBarbarianValue;
	string RaidVariable;

	public Text ConquestPlunderText;
	public Button ConquestPlunderButton;
	public GameObject ConquestRaidRally;
	public Button ConquestRaidRallyButton;
	public Image ConquestRaidRallyImage;
	public Text ConquestRaidRallyText;

	public GameObject ConquestRaidMenu;
	public VerticalLayoutGroup ConquestRaidAdjustAlign;
	public Text ConquestRaidCivName, ConquestRaidRulerName;
	public Image ConquestRaidCrewIcon;
	public Text ConquestRaidCrewTag;
	public Text ConquestRaidTroopsSoldiers, ConquestRaidTroopsArchers, ConquestRaidTroopsKnights, ConquestRaidTroopsDragons;

	public GameObject ConquestRaidTroopsImageSoldiers, ConquestRaidTroopsImageArchers, ConquestRaidTroopsImageKnights, ConquestRaidTroopsImageDragons;

	public GameObject PlunderMenu;
	public Text PlunderTrophies, PlunderLand, PlunderSkulls;
	public Text PlunderFood, PlunderWood, PlunderStone, PlunderHerbs, PlunderSkins, PlunderLeather, PlunderOre, PlunderMetal;

	bool ArchersOnly, KnightsOnly;
	bool TroopsEntering;
	/// <summary>
	/// Eight private int counters declared on one line, all starting at 0.
	/// </summary>
	int YourSoldierSprites, TheirSoldierSprites, YourArcherSprites, TheirArcherSprites, YourKnightSprites, TheirKnightSprites, YourDragonSprites, TheirDragonSprites;
	int ConquestDustIndex;

	public GameObject TradeBulkResources;

	bool HoldTraderForIAP;
	System.Object ForceTraderAppearance;
	int TraderType;
	public GameObject TradeAdsRemoved;
	public GameObject PurchaseRowTrader;
	public GameObject PurchaseRowHalfTimers;
	public Text HalfTimersTop;
	public Text HalfTimersName;
	public Text HalfTimersReq;
	public Text TraderTop;
	public Button TraderPurchaseButton;
	public Text TraderOfferedAmount;
	public Image TraderOfferedImage;
	public Text TraderRequestedAmount;
	public Image TraderRequestedImage;
	public Image TraderImage;
	public Text TraderTimer;

	public Text TradeResourceBuyValue;
	public Text TradeResourceBuyCost;

	/// <summary>
	/// Private int that starts at 0.
	/// </summary>
	int TradeResourceAmountToBuy;

	public System.Object IsUnity;
	public System.Object ForceMobAttack;
	private bool SeenClanPopupThisSession;
	/// <summary>
	/// Private string that starts null until code assigns it.
	/// </summary>
	string ActivePane;

	public GameObject TapPane;
	public GameObject PopulationPane;
	public GameObject BuildingsPane;
	public GameObject UpgradesPane;
	public GameObject ConquestPane;
	public GameObject TradePane;
	public GameObject CrewPane;
	public GameObject ProfilePane;

	public Button TapPaneButton;
	public Button PopulationPaneButton;
	public Button BuildingsPaneButton;
	public Button UpgradesPaneButton;
	public Button ConquestPaneButton;
	public Button TradePaneButton;
	public Button CrewPaneButton;
	public Button ProfilePaneButton;

	public Button TapPaneIcon;
	public Button PopulationPaneIcon;
	public Button BuildingsPaneIcon;
	public Button UpgradesPaneIcon;
	public Button ConquestPaneIcon;
	public Button TradePaneIcon;
	public Button CrewPaneIcon;
	public Button ProfilePaneIcon;
	bool TradeAddedPrices;
	bool FirstPop;

	public GameObject ConquestNotification;
	public GameObject PopulationNotification;
	public GameObject TradeNotification;
	public GameObject TapNotification;
	public GameObject ProfileNotification;
	public GameObject BuildingsNotification;
	public GameObject UpgradesNotification;

	public GameObject PlusesMenu;
	/// <summary>
	/// Private arrays, null until created at runtime. PlusesIndex starts at 0 beside them;
	/// TickerTexts, TickerRects and TickerIndex below follow the same pattern.
	/// </summary>
	Text[] Pluses;
	RectTransform[] PlusRects;
	int PlusesIndex;
	public GameObject TickerMenu;
	Text[] TickerTexts;
	RectTransform[] TickerRects;
	int TickerIndex;
	/// <summary>
	/// Private float that starts at 0.
	/// </summary>
	float AmountToScroll;
	
	/// <summary>
	/// Public, so Unity serializes both fields: the Inspector value, if one is set, replaces the
	/// language default when the component loads.
	/// </summary>
	public string LastMessage;
	public int TheRepeat;
	
	int CrewCategory;
	public Button[] NotInCrewCategoryTabs;
	int InCrewCategory;
	public Button[] InCrewCategoryTabs;
	int PopulationCategory;
	public Button[] PopulationCategoryTabs;
	int BuildingCategory;
	public Button[] BuildingsCategoryTabs;


	bool SeenWonderPopupThisSession;

	/// <summary>
	/// Color32 is a struct, so each of these starts with all four components at 0 until code
	/// assigns it. That default is transparent black.
	/// </summary>
	Color32 DarkRed;
	Color32 LightRed;
	Color32 DarkTitle;
	Color32 ResourceNameColor;
	Color32 LordColor;
	Color32 ResourceValueColor;
	Color32 AlmostWhite;

	/// <summary>
	/// "__Internal" makes the runtime look up the entry point among native code statically linked
	/// into the player, not in a separate library. A call succeeds only on builds where a native
	/// function with exactly this name is linked in; elsewhere the lookup fails when the method is
	/// first called.
	/// </summary>
	[DllImport("__Internal", EntryPoint = "NaqSDKSendTextMessage")]
	public static extern void NaqSDKSendTextMessage(string Message);
}
