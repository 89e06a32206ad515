/*
 * Turns gameplay events into a star score and per-game challenge progress, and drives the matching
 * HUD. It works as a scene-wide singleton built from a prefab. Intial runs in order:
 * IntialChallenge takes three challenge events from the saved set in PlayerPrefs, then
 * IntialStarLevel picks the configured star events for the game. Callers report each event through
 * AddCount, which updates both the star counters and the challenge counters. Scores at 100, 200
 * and 300 (capped there) raise the star level, while Update drains the score, drops levels and
 * resets combos that time out. SaveChangeChallenge must be called once a run ends, so targets
 * advance and the challenge set is stored again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// 星级管理
/// 1.管理所有星级
/// 2.显示提示
/// </summary>
public class StarLevelManager : MonoBehaviour {
	/// <summary>
	/// 记录当前星级达成情况
	/// </summary>
	public Dictionary<string, Cls_StarLevelInfo> dic_starLevelInfo = new Dictionary<string, Cls_StarLevelInfo>();

#region 名字，分数,星星

	/// <summary>
	/// 星级名字
	/// </summary>
	private string[] str_nameArray = new string[]{
		"熟手",
		"达人",
		"大师",
		"狂",
		"王",
		"王中王",
		"你有病！快吃药！"
	};

	/// <summary>
	/// 是否降分
	/// </summary>
	private bool b_isReduceScore = true;
	/// <summary>
	/// 星级减分值
	/// </summary>
	public int[] i_starReduceValueArray = new int[3]{5,10,15};
	/// <summary>
	/// 星星表现相关（移动路线，显示位置）
	/// </summary>
	public Transform[] ts_StarMovePath;


#endregion 

#region 挑战相关
	/// <summary>
	/// 计时
	/// </summary>
	private float f_CurrentCountTime = 0f;
	/// <summary>
	/// 当前星级
	/// </summary>
	private int i_currentStarLevel = 0;
	/// <summary>
	/// 当前总星级分数
	/// </summary>
	private float f_currentStarScore
	{
		set;
		get;
	}
	/// <summary>
	/// 星级分数统计
	/// </summary>
	private float f_reduceStarScoreCountTime = 0f;

	/// <summary>
	/// 游戏星级评定事件
	/// </summary>
	public Cls_StarLevelInfo[] starLevelInfo;

    /// <summary>
    /// 当前游戏星级事件
    /// </summary>
    public Dictionary<string, Cls_StarValue> dic_starValue = new Dictionary<string, Cls_StarValue>();
	
	/// <summary>
	/// 事件记录
	/// </summary>
	public class Cls_StarValue
	{
		/// <summary>
		/// Configuration row for this event, copied from starLevelInfo when IntialStarLevel runs.
		/// </summary>
		public Cls_StarLevelInfo levelInfo;
		/// <summary>
		/// Value of f_CurrentCountTime at the last hit. UpdateCountDownTime compares it with
		/// f_deltaCountTime to decide when a combo has lapsed.
		/// </summary>
		public float f_CountDownOrig;
		/// <summary>
		/// Running count for the event. For continuous-type events it goes back to 0 whenever the
		/// combo window lapses.
		/// </summary>
		public int i_CountNum;
	}

	/// <summary>
	/// 挑战相关
	/// </summary>
	private Dictionary<string,Cls_ChallengeState> dic_challenge;
	/// <summary>
	/// 挑战
	/// </summary>
	public class Cls_Challenge
	{
		public Cls_StarLevelInfo levelInfo;

		public float f_CountDownOrig;
		public int i_CountNum;

		/// <summary>
		/// 挑战类型
		/// 0：通用，时间内可以相应的挑战事件，1：60s类，在60s内完成，2：30s类，在30s内完成
		/// </summary>
		public int ChallengeType;

		/// <summary>
		/// 挑战级别
		/// </summary>
		public int ChallengeLevel;
	}
#endregion


	/// <summary>
	/// 挑战信息
	/// </summary>
	private static Cls_ChallengeInfoByMode challenge;
	/// <summary>
	/// Singleton instance. Awake sets it, and GetStarLevelManager sets it when it has to create
	/// one.
	/// </summary>
	private static StarLevelManager starLevelManager;
	/// <summary>
	/// Set by GetChallenge and GetStarLevelByGameName. SaveChangeChallenge uses it as the
	/// PlayerPrefs key, so a save goes under the game that was initialised last.
	/// </summary>
	private static enum_GameName currentGameName;

	/// 顶部文字显示
	public GameObject go_messageAnim;

	public UILabel label_content1;
	public UILabel label_content2;

	public UISprite sprite_slide;
	public UISlider slider_Score;

	public UILabel label_name;

	public UISprite[] sprite_stars;
	public UISprite[] sprite_starsFrame;

	public GameObject go_HumberCombo;
	public UILabel label_HumberCombo;
	public UISprite sprite_HumberCombo;

	public GameObject go_CoinCombo;
	public UILabel label_CoinCombo;
	public UISprite sprite_CoinCombo;

	public GameObject go_HitCombo;
	public UILabel label_HitCombo;
	public UISprite sprite_HitCombo;

	public GameObject go_BoxCombo;
	public UILabel label_BoxCombo;
	public UISprite sprite_BoxCombo;

	public GameObject go_starEffectAppear;
	public GameObject go_frameEffect1;
	public GameObject go_frameEffect2;

	/// <summary>
	/// 是否客观UpdateFrame,其他界面显示时停下来
	/// </summary>
	public bool isUpdateframe = true;

	/// <summary>
	/// When true, counting and scoring steps are traced through Debug.LogError.
	/// </summary>
	private bool isDebug = false;

    /// <summary>
    /// 初始化当前游戏星级评定系统
    /// 1.控制当前游戏星级事件(声做成和子游戏的接口类似)
    /// 2.初始化统计系统(声做成和子游戏的接口类似)
    /// </summary>
    /// <param name="gameName">Game name.</param>
	public static StarLevelManager IntialStarLevelManger(enum_GameName gameName)
	{	

		//采用单例模式，不通界面更改
		if(GetStarLevelManager() == null)
		{
			GameObject go_StarlevelManger = Instantiate(Resources.Load("Prefabs/UI/StarLevelManager")) as GameObject;
			starLevelManager = go_StarlevelManger.GetComponent<StarLevelManager>();
		}
		// Runs on every call, even when the instance is reused. It reloads the challenges and
		// rebuilds dic_starValue for the new game. The score, star level and timer are not reset
		// here.
		starLevelManager.Intial(gameName);
		return starLevelManager;
	}

	/// <summary>
	/// 获取当前挑战，数据从存档获取，获取3个不同类型的挑战目标
	/// </summary>
	/// <returns>The challenge.</returns>
	/// <param name="gameName">Game name.</param>
	public static Dictionary<string,Cls_ChallengeState> GetChallenge(enum_GameName gameName)
	{
		// Stored so that SaveChangeChallenge later writes to the same PlayerPrefs key.
		currentGameName = gameName;
		StarLevelManager s = GetStarLevelManager();
		// GetChallengeEventsByGameName gives null for any game its switch does not list. The order
		// of this array drives the rotation below.
		enum_StarLevelEvents[] starEventArray = GetChallengeEventsByGameName(gameName);
		Dictionary<string,Cls_ChallengeState> dic = new Dictionary<string, Cls_ChallengeState>();
		// First run for this game: each event gets a state at level 0 with target i_baseValue, and
		// the new set is saved at once.
		if(!PlayerPrefs.HasKey(gameName.ToString()))
		{
			challenge = new Cls_ChallengeInfoByMode();
			challenge.challegeState = new Dictionary<string, Cls_ChallengeState>();
			for(int i = 0 ; i < starEventArray.Length ; i++)
			{
				// dic_starLevelInfo is filled in Awake from starLevelInfo. It must contain every
				// event in the game's list, or this indexer throws KeyNotFoundException.
				Cls_StarLevelInfo info = s.dic_starLevelInfo[starEventArray[i].ToString()];
				Cls_ChallengeState cha = new Cls_ChallengeState();
				cha.str_Event = starEventArray[i].ToString();
				cha.targetLevel = 0;
				cha.targetCount = info.i_baseValue;
				challenge.challegeState.Add(starEventArray[i].ToString(),cha);
			}
			SaveChallenge(gameName,challenge);
		}
		else
		{
			// The saved JSON must still hold a state for every event in the current list, because
			// the lookup below indexes challegeState by event name.
			challenge = LoadChallenge(gameName);
		}

		// Takes three events in a row, starting at i_index and wrapping around. For 吃金币 (4
		// events): index 0 gives events 0, 1, 2; index 3 gives events 3, 0, 1. Every list has at
		// least three events, so the three keys are distinct and Add does not collide.
		for(int i = 0 ; i < 3 ; i++)
		{
			//按照index的长度，每3位作为一个提取元素
			string str_event = starEventArray[(i+challenge.i_index)%starEventArray.Length].ToString();
			// The returned states are the same objects held in challenge.challegeState. Counts
			// added through dic_challenge therefore show up in the structure that
			// SaveChangeChallenge writes.
			dic.Add(str_event,challenge.challegeState[str_event]);
		}

		return dic;
	}

	/// <summary>
	/// 保存挑战
	/// </summary>
	/// <param name="gamename">Gamename.</param>
	/// <param name="challengeInfo">Challenge info.</param>
	public static void SaveChallenge(enum_GameName gamename,Cls_ChallengeInfoByMode challengeInfo)
	{
		// JsonFx writes the object's public fields, i_index and challegeState, as one string under
		// the game's name.
		string strChallenges = JsonFx.Json.JsonWriter.Serialize(challengeInfo);
		PlayerPrefs.SetString(gamename.ToString(),strChallenges);
	}

	/// <summary>
	/// 显示文字内容
	/// </summary>
	public void ShowMention(string strContent1 , string strContant2="")
	{
		label_content1.text = strContent1;
		label_content2.text = strContant2;
		// Only the alpha channel is changed. Both labels are set to fully opaque and keep their
		// own RGB.
		label_content1.color = new Color(label_content1.color.r,label_content1.color.g,label_content1.color.b,1);
		label_content2.color = new Color(label_content2.color.r,label_content2.color.g,label_content2.color.b,1);
		go_messageAnim.SetActive(true);
		// Moves the message panel from zero to 250 units to the right over 0.3 seconds.
		go_messageAnim.GetComponent<UI_StarLevelMentionAnim>().PlayAnimMove(Vector3.zero , Vector3.right*250 , 0.3f);
	}


	/// <summary>
	/// 保存挑战修改的数据，在挑战完成后保存数据 ，清空 i_CountNum
	/// </summary>
	public void SaveChangeChallenge()
	{
		SaveChangeChallenge(dic_challenge);
	}
	/// <summary>
	/// 保存挑战修改的数据，在挑战完成后保存数据，清空 i_CountNum
	/// </summary>
	private void SaveChangeChallenge(Dictionary<string,Cls_ChallengeState> dic_cha)
	{
		// Returns early when nothing is loaded. Because challenge is set to null at the end of
		// this method and in OnDestroy, a second save without a new GetChallenge does nothing.
		if(challenge == null)
		{
			return;
		}
		// Moves the window forward by three, modulo the total number of events. With 7 events the
		// start index goes 0, 3, 6, 2, 5 and so on.
		challenge.i_index = (challenge.i_index + 3)%challenge.challegeState.Count;
		foreach(KeyValuePair<string,Cls_ChallengeState> pair in dic_cha)
		{
			Cls_ChallengeState state = pair.Value;
			// When the target is met, the level rises and the target becomes base + level × delta.
			// For example, base 10 and delta 5 give targets 10, 15, 20.
			if(state.i_CountNum >= state.targetCount)
			{
				if(isDebug)Debug.LogError(state.str_Event+"达到目标"+state.targetCount);
				Cls_StarLevelInfo levelInfo = dic_starLevelInfo[pair.Key];
				state.targetLevel++;
				state.targetCount = levelInfo.i_baseValue+state.targetLevel*levelInfo.i_deltaValue;
			}
			// The count is cleared whether or not the target was met, so the next run starts from
			// zero.
			state.i_CountNum = 0;
		
			// When dic_cha came from GetChallenge, this assigns back the same object it already
			// holds.
			challenge.challegeState[pair.Key] = pair.Value;

		}
		// Written under currentGameName, the game that was initialised last.
		SaveChallenge(currentGameName, challenge);

		// Forces the next GetChallenge to reload from PlayerPrefs.
		challenge = null;
	}

	/// <summary>
	/// 加载挑战相关
	/// </summary>
	/// <returns>The challenge.</returns>
	public static Cls_ChallengeInfoByMode LoadChallenge(enum_GameName gamename)
	{
		// Called from GetChallenge only after its HasKey check has found the key.
		string strContent = PlayerPrefs.GetString(gamename.ToString());
		Cls_ChallengeInfoByMode challenges = JsonFx.Json.JsonReader.Deserialize<Cls_ChallengeInfoByMode>(strContent);

		return challenges;
	}

	/// <summary>
	/// Gets the challenge events by name of the game.
	/// </summary>
	/// <returns>The challenge events by game name.</returns>
	/// <param name="gameName">Game name.</param>
	private static enum_StarLevelEvents[] GetChallengeEventsByGameName(enum_GameName gameName)
	{
		// Candidate challenge events for each game, in rotation order. Games not listed get null.
		enum_StarLevelEvents[] startEventArray = null;
		switch(gameName)
		{
		case enum_GameName.吃金币:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_叠加拾取金币个数,enum_StarLevelEvents.星级事件_连续吃金币,enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_总积分}; break;
		case enum_GameName.叠汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_总积分}; break;
		case enum_GameName.神秘宝箱:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_叠加汉堡个数,enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_拾取宝箱总数总数,enum_StarLevelEvents.星级事件_连续拾取宝箱次数,enum_StarLevelEvents.星级事件_总积分}; break;
		case enum_GameName.花式叠汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_总积分}; break;
		case enum_GameName.搬运汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数,enum_StarLevelEvents.星级事件_交付汉堡次数,enum_StarLevelEvents.星级事件_总积分}; break;
		case enum_GameName.推油漆桶:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_成功推油漆桶,enum_StarLevelEvents.星级事件_总积分}; break;
		case enum_GameName.护送汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数,enum_StarLevelEvents.星级事件_总积分}; break;
		case enum_GameName.采汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_叠加汉堡个数,enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数,enum_StarLevelEvents.星级事件_总积分}; break;
		case enum_GameName.足球迷:
		case enum_GameName.叠叠乐:
		case enum_GameName.红色之争:
		case enum_GameName.智取敌营:
		case enum_GameName.一起送汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_叠加汉堡个数,enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_连续撞击次数,enum_StarLevelEvents.星级事件_发生碰撞总数,enum_StarLevelEvents.星级事件_小精灵陷害总数,enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_复活总数}; break;
		}
		return startEventArray;
	}

	/// <summary>
	/// 获取星级等级
	/// </summary>
	/// <returns>The star level by game name.</returns>
	/// <param name="gameName">Game name.</param>
	public static enum_StarLevelEvents[] GetStarLevelByGameName(enum_GameName gameName)
	{
		// Also records the game for later challenge saves.
		currentGameName = gameName;
		enum_StarLevelEvents[] startEventArray = null;
		// Events that earn star score during play. Many games use a shorter list here than their
		// challenge list.
		switch(gameName)
		{
		case enum_GameName.吃金币:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_连续吃金币,enum_StarLevelEvents.星级事件_拾取道具总数}; break;
		case enum_GameName.叠汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_拾取道具总数}; break;
		case enum_GameName.神秘宝箱:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_连续拾取宝箱次数}; break;
		case enum_GameName.花式叠汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_拾取道具总数}; break;
		case enum_GameName.搬运汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数,enum_StarLevelEvents.星级事件_拾取道具总数}; break;
		case enum_GameName.推油漆桶:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_成功推油漆桶,enum_StarLevelEvents.星级事件_拾取道具总数}; break;
		case enum_GameName.护送汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数}; break;
		case enum_GameName.采汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_叠加汉堡个数,enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_拾取道具总数,enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数}; break;
		case enum_GameName.足球迷:
		case enum_GameName.叠叠乐:
		case enum_GameName.红色之争:
		case enum_GameName.智取敌营:
		case enum_GameName.一起送汉堡:
			startEventArray = new enum_StarLevelEvents[]{enum_StarLevelEvents.星级事件_叠加汉堡个数,enum_StarLevelEvents.星级事件_连续吃汉堡,enum_StarLevelEvents.星级事件_小精灵陷害总数,enum_StarLevelEvents.星级事件_连续撞击次数}; break;
		}
		// A null result makes IntialStarLevel track every configured event.
		return startEventArray;
	}


    /// <summary>
    /// 初始化当前游戏星级数据统计
    /// </summary>
    /// <param name="gameName">Game name.</param>
	public void Intial(enum_GameName gameName)
	{
		// Loads challenges first, then rebuilds the star-event table. Both steps set
		// currentGameName to the same game.
		IntialChallenge(gameName);
		IntialStarLevel(GetStarLevelByGameName(gameName));
	}

	/// <summary>
	/// 检查是否有实例化
	/// </summary>
	/// <returns><c>true</c> if this instance is check have star level manager; otherwise, <c>false</c>.</returns>
	public static bool CheckIsHaveStarLevelManager()
	{
		// Unlike GetStarLevelManager, this never creates an instance.
		return starLevelManager != null;
	}

	/// <summary>
	/// 单例模式返回StarLevelManager的静态数据
	/// </summary>
	/// <returns>The star level manager.</returns>
	public static StarLevelManager GetStarLevelManager()
	{
		if(starLevelManager == null)
		{
			// Creates the manager from the Resources prefab when none exists yet.
			GameObject go_StarlevelManger = Instantiate(Resources.Load("Prefabs/UI/StarLevelManager")) as GameObject;
			starLevelManager = go_StarlevelManger.GetComponent<StarLevelManager>();
		}
		
		return starLevelManager;
	}

	

    /// <summary>
    /// 记录事件总数据
    /// 表现星级提示
    /// </summary>
    /// <param name="starEvent">Star event.</param>
	public void AddCount(enum_StarLevelEvents starEvent,int addCount = 1)
	{
		// Every event goes to both trackers. Each tracker ignores events that are not in its own
		// dictionary.
		AddStarLevelCount(starEvent,addCount);
		AddChallengeCount(starEvent,addCount);
	}

	private void ShowStarLevelStarEffect(Vector3 from,Vector3 to)
	{
		Object loadGo = Resources.Load("Prefabs/UI/UI_starEffect1");
		GameObject _star = Instantiate(loadGo) as GameObject;
		loadGo = null;
		_star.transform.parent = transform;
		_star.transform.localScale = Vector3.one;
		_star.transform.localPosition = from;
		// Hands ts_StarMovePath to cls_MoveAnim, along with this GameObject and the name
		// ShowFrameEffect1, the method that turns on the first frame effect.
		_star.GetComponent<cls_MoveAnim>().PlayerMovePath(ts_StarMovePath,1,iTween.EaseType.linear,gameObject,"ShowFrameEffect1");
	}

	private void ShowFrameEffect1()
	{
		go_frameEffect1.SetActive(true);
	}

    /// <summary>
    /// 星级统计
    /// </summary>
    /// <param name="starEvent">Star event.</param>
    /// <param name="addCount">Add count.</param>
	private void AddStarLevelCount(enum_StarLevelEvents starEvent,int addCount = 1)
	{

		// Events this game does not track produce no score and no combo display.
		if(dic_starValue != null && dic_starValue.ContainsKey(starEvent.ToString()))
		{
			Cls_StarValue starValue = dic_starValue[starEvent.ToString()];

		
			starValue.i_CountNum +=addCount;
			int baseScore = 0;
			// Stamps the time of this hit. The combo resets if no further hit comes within
			// f_deltaCountTime.
			starValue.f_CountDownOrig = f_CurrentCountTime;
			int level = 0;

			if(isDebug)Debug.LogError(starEvent.ToString() +"i_CountNum"+starValue.i_CountNum);

			switch(starValue.levelInfo.starLevelType)
			{
			case enum_StarLevelType.星级评定类型_累计总数:
			case enum_StarLevelType.星级评定类型_连续事件:
				// Awards points only on exact steps, when count = base + k × delta. With base 5
				// and delta 3, counts 5, 8 and 11 score; at 8, k = 1 and the award is i_baseScore
				// + i_deltaScore. i_deltaValue must be nonzero for these two types, because it is
				// a divisor.
				if(starValue.i_CountNum >= starValue.levelInfo.i_baseValue && (starValue.i_CountNum-starValue.levelInfo.i_baseValue)%starValue.levelInfo.i_deltaValue == 0)
				{
					level = (starValue.i_CountNum-starValue.levelInfo.i_baseValue)/starValue.levelInfo.i_deltaValue;
					baseScore = starValue.levelInfo.i_baseScore+level*starValue.levelInfo.i_deltaScore;
				}
				break;
			// A single-event type awards i_baseScore on every call.
			case enum_StarLevelType.星级评定类型_单次事件:
				baseScore = starValue.levelInfo.i_baseScore;
				break;
			}

			// Each hit of a continuous event also adds i_baseScore − i_deltaScore straight to the
			// score, without the 300 cap that AddScore applies. For example, 10 and 2 give +8 per
			// hit, in addition to any step award.
			if(starValue.levelInfo.starLevelType == enum_StarLevelType.星级评定类型_连续事件)
			{
				ShowBaseScore(starValue.levelInfo.i_baseScore - starValue.levelInfo.i_deltaScore);
			}
		
			CallBackShowComboCount(starValue);

			// Counts that fall between steps leave baseScore at 0 and skip AddScore.
			if(baseScore>0)
			{
				if(isDebug) Debug.LogError("level"+level);
				AddScore(starValue,baseScore,level);
			}


		}
	}

	private void ShowBaseScore(int baseScore)
	{
		// Added straight to the score: no cap, no popup text and no level check.
		f_currentStarScore += baseScore;

		// The star effect always starts from the fixed point (100, −100).
		ShowStarLevelStarEffect(new Vector3(100,-100,0),slider_Score.transform.localPosition + new Vector3(150,60));
	}

	/// <summary>
	/// 挑战统计
	/// </summary>
	/// <param name="starEvent">Star event.</param>
	/// <param name="addCount">Add count.</param>
	private void AddChallengeCount(enum_StarLevelEvents starEvent,int addCount = 1)
	{
		
		if(dic_challenge != null && dic_challenge.ContainsKey(starEvent.ToString()))
		{
			Cls_ChallengeState cha = dic_challenge[starEvent.ToString()];

			// Type 0 always counts. Type 1 counts only while f_CurrentCountTime ≤ 60, and type 2
			// only while it is ≤ 30. The timer starts at 0 with the component, and the shown code
			// only ever increases it.
			if(cha.targetType == 0 || (cha.targetType == 1 && f_CurrentCountTime <= 60) || (cha.targetType == 2 && f_CurrentCountTime <= 30))
			{
				cha.i_CountNum +=addCount;
				if(isDebug)Debug.LogError("挑战目标："+cha.str_Event+":"+cha.targetCount+"  目前:"+cha.i_CountNum);
			}

		}
	}


	/// <summary>
	/// Intials the star level.
	/// </summary>
	/// <param name="starEventArray">Star event array.</param>
	private void IntialStarLevel(enum_StarLevelEvents[] starEventArray = null)
	{
        // Rebuilt on every Intial, so counts from a previous game do not carry over.
        dic_starValue.Clear();

        if (starEventArray == null)
        {
            // With no list, every configured event is tracked.
            for (int i = 0; i < starLevelInfo.Length; i++)
            {
                Cls_StarValue value = new Cls_StarValue();
                value.levelInfo = starLevelInfo[i];
                dic_starValue.Add(value.levelInfo.starLevelEvents.ToString(), value);
            }
        }
        else {
            for (int i = 0; i < starLevelInfo.Length; i++)
            {
                Cls_StarValue value = new Cls_StarValue();
                value.levelInfo = starLevelInfo[i];
                for (int j = 0; j < starEventArray.Length; j++)
                {
                    if (starEventArray[j] == value.levelInfo.starLevelEvents)
                    {
                        // If starLevelInfo has several rows for the same event, the first one is
                        // kept.
                        if (!dic_starValue.ContainsKey(value.levelInfo.starLevelEvents.ToString()))
                        {
                            dic_starValue.Add(value.levelInfo.starLevelEvents.ToString(), value);
                        }
                    }
                }
            }
        }

	}

	/// <summary>
	/// Intials the challenge.
	/// 根据游戏获取相应挑战，并清空计数
	/// </summary>
	private void IntialChallenge(enum_GameName gameName)
	{
		// The states returned are shared with the saved structure. Zeroing them here makes this
		// run count from 0.
		dic_challenge = GetChallenge(gameName);
		//start to challenge
		foreach(KeyValuePair<string,Cls_ChallengeState> pair in dic_challenge)
		{
			pair.Value.i_CountNum = 0;
		}
	}

	/// <summary>
	/// 分数计算
	/// </summary>
	/// <param name="score">Score.</param>
	private void AddScore(StarLevelManager.Cls_StarValue starValue ,int score ,int nameIndex)
	{
		// The previous score is kept as the starting point of the slider animation.
		float f_lastScore = f_currentStarScore;
		f_currentStarScore += score;
		// The score is capped at 300. A capped award shows no "+score" popup; for example, 290 +
		// 20 becomes 300 with no text.
		if(f_currentStarScore>300)
		{
			f_currentStarScore = 300;
		}else
		{
			GameObject go_scoreText = Instantiate(Resources.Load("Prefabs/UI/StarLevelText")) as GameObject;
			go_scoreText.transform.parent = gameObject.transform;
			go_scoreText.transform.localPosition = new Vector3(180,-50,0);
			go_scoreText.transform.localScale = Vector3.one;
			UILabel label = go_scoreText.transform.GetChild(0).GetComponent<UILabel>();
			label.text = "+"+score;
		}

		//显示累计产生的分数
		bool isLevelUp = false;
		string strName = string.Empty;
		// The name combines starLevelName with a tier title. Indexes 0–5 give, for example, 币王 +
		// 熟手. Index 6 or higher gives only the last entry of str_nameArray.
		if(starValue.levelInfo.starLevelName!=enum_StarName.空&&nameIndex>=0)
		{
			if(nameIndex < str_nameArray.Length -1)
			{
				strName = starValue.levelInfo.starLevelName.ToString()+str_nameArray[nameIndex];
			}else
			{
				strName = str_nameArray[str_nameArray.Length-1];
			}
		}

		// At most one level per call, even if the score crosses two thresholds. For example, 90 →
		// 210 reaches level 1 only, and the next award moves it on.
		if((i_currentStarLevel == 0 && f_currentStarScore >= 100) || (i_currentStarLevel == 1 && f_currentStarScore >= 200) || (i_currentStarLevel == 2 && f_currentStarScore >= 300))
		{
			i_currentStarLevel++;
			isLevelUp = true;
		}
		if(isDebug)
		{
			Debug.LogError("starValue"+starValue.levelInfo.starLevelEvents.ToString());
			Debug.LogError("i_currentStarScore"+f_currentStarScore);
			Debug.LogError("i_currentStarLevel"+i_currentStarLevel);
			Debug.LogError("strName"+strName);
			Debug.LogError("isLevelUp"+isLevelUp);
			Debug.LogError("nameIndex"+nameIndex);
		}


		//动画特效
		ShowEventEffect(starValue , false ,0);


		CallBackStarLevelScoreUp(strName,score,f_lastScore,f_currentStarScore,i_currentStarLevel);


		if(isLevelUp)
		{
			// The level-up display runs after the score animation has been started.
			CallBackStarLevelLevelUp(i_currentStarLevel,f_currentStarScore);
		}
	}


	/// <summary>
	///  事件特效
	/// </summary>
	private void ShowEventEffect(StarLevelManager.Cls_StarValue starValue,bool isLevelUp = false,int level = 0)
	{

		
		GameObject go_event = Instantiate(Resources.Load("Prefabs/UI/StarLevelSprite")) as GameObject;
		go_event.transform.parent = gameObject.transform;
		go_event.transform.localPosition = Vector3.zero;
		go_event.transform.localScale = Vector3.one;

		string strSpriteName = string.Empty;
		if(isLevelUp)
		{
			// The level-up title uses Ui_Title_03 below level 3 and Ui_Title_01 from level 3. A
			// single-event type gets no name, so the prefab keeps its own sprite.
			if(level < 3)
			{
				strSpriteName = "Ui_Title_03";
			}else
			{
				strSpriteName = "Ui_Title_01";
			}
		}else
		{
			switch (starValue.levelInfo.starLevelType) 
			{
			case enum_StarLevelType.星级评定类型_连续事件:
				strSpriteName = "Ui_Title_04";
				break;
			case enum_StarLevelType.星级评定类型_累计总数:
				strSpriteName = "Ui_Title_10";
				break;
			}
		
		}


		if (!string.IsNullOrEmpty(strSpriteName))
		{
			go_event.transform.GetChild(0).GetComponent<UISprite>().spriteName = strSpriteName;
		}

	}


    /// <summary>
    /// 记时中记录时间，更新记时
    /// 每20帧检验一次连续事件
    /// </summary>
	private void UpdateCountDownTime()
	{
		// While paused, the timer, the score drain and the combo resets all stop.
		if(!isUpdateframe)return;

		f_CurrentCountTime += Time.deltaTime;


		bool isLevelDown = false;

		// ShowScoreAnim turns this off until its tween completes, so the drain does not work
		// against the rising animation.
		if(b_isReduceScore)
		{
			switch(i_currentStarLevel)
			{
			// Drain per second scales with level: 5, 10 or 15 by default. Level 1 is clamped at 0
			// and drops only on reaching exactly 0. Levels 2 and 3 drop below 100 and 200. For
			// example, from 300 at level 3, about 6.7 seconds pass before falling under 200.
			case 1:f_currentStarScore -= i_starReduceValueArray[0]*Time.deltaTime;f_currentStarScore=f_currentStarScore<0?0:f_currentStarScore;if(f_currentStarScore == 0){isLevelDown = true;} break;
			case 2:f_currentStarScore -= i_starReduceValueArray[1]*Time.deltaTime;if(f_currentStarScore<100){isLevelDown = true;} break;
			case 3:f_currentStarScore -= i_starReduceValueArray[2]*Time.deltaTime;if(f_currentStarScore<200){isLevelDown = true;} break;
				
			}
		}

		if(isLevelDown)
		{
			// At most one level is lost per frame.
			i_currentStarLevel --;
			CallBackStarLevelLevelDown(i_currentStarLevel,f_currentStarScore);
		}
		// The slider and its background are refreshed every frame from the current score.
		ShowScoreDown(i_currentStarLevel,f_currentStarScore);

		// The combo timeout check runs only every 20th frame, so a reset can lag its window by up
		// to 19 frames.
		if(Time.frameCount%20 != 0)return;
		//第二个检验环节
		foreach(KeyValuePair<string,StarLevelManager.Cls_StarValue> pair in dic_starValue)
		{
			StarLevelManager.Cls_StarValue starValue = pair.Value;
			if(starValue.levelInfo.starLevelType == enum_StarLevelType.星级评定类型_连续事件)
			{
				// The window has passed since the last hit, so the count restarts. The on-screen
				// fade runs separately, through its own tween.
				if(starValue.f_CountDownOrig + starValue.levelInfo.f_deltaCountTime <= f_CurrentCountTime)
				{
					if(isDebug)Debug.LogError("重新记时starValue"+starValue.levelInfo.starLevelEvents.ToString());
					starValue.i_CountNum = 0;
					starValue.f_CountDownOrig = f_CurrentCountTime;
				}
			}

		}

	}
	/// <summary>
	/// 完成连续事件
	/// </summary>
	private void CompeletHumberCombo()
	{
	}
	/// <summary>
	/// 完成连续金币
	/// </summary>
	private void CompeletCoinCombo()
	{
	}
	/// <summary>
	/// 完成连续撞击
	/// </summary>
	private void CompeletHitCombo()
	{
	}
	/// <summary>
	/// 完成连续宝箱
	/// </summary>
	private void CompeletBoxCombo()
	{
	}
	/// <summary>
	/// 更新连续汉堡时间
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	private void UpdateHumberCombo(float alpha)
	{
		sprite_HumberCombo.color = new Color(sprite_HumberCombo.color.r,sprite_HumberCombo.color.g,sprite_HumberCombo.color.b,alpha);
		label_HumberCombo.color = new Color(label_HumberCombo.color.r,label_HumberCombo.color.g,label_HumberCombo.color.b,alpha);
	}
	/// <summary>
	/// 更新连续金币时间
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	private void UpdateCoinCombo(float alpha)
	{
		sprite_CoinCombo.color = new Color(sprite_CoinCombo.color.r,sprite_CoinCombo.color.g,sprite_CoinCombo.color.b,alpha);
		label_CoinCombo.color = new Color(label_CoinCombo.color.r,label_CoinCombo.color.g,label_CoinCombo.color.b,alpha);
	}
	/// <summary>
	/// 更新连续撞击时间
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	private void UpdateHitCombo(float alpha)
	{
		sprite_HitCombo.color = new Color(sprite_HitCombo.color.r,sprite_HitCombo.color.g,sprite_HitCombo.color.b,alpha);
		label_HitCombo.color = new Color(label_HitCombo.color.r,label_HitCombo.color.g,label_HitCombo.color.b,alpha);
	}
	/// <summary>
	/// 更新连续宝箱时间
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	private void UpdateBoxCombo(float alpha)
	{
		sprite_BoxCombo.color = new Color(sprite_BoxCombo.color.r,sprite_BoxCombo.color.g,sprite_BoxCombo.color.b,alpha);
		label_BoxCombo.color = new Color(label_BoxCombo.color.r,label_BoxCombo.color.g,label_BoxCombo.color.b,alpha);
	}



	/// <summary>
	/// 显示连续事件
	/// </summary>
	/// <param name="starValue">Star value.</param>
	private void CallBackShowComboCount(StarLevelManager.Cls_StarValue starValue)
	{
		if(starValue.levelInfo.starLevelType == enum_StarLevelType.星级评定类型_连续事件)
		{
			switch(starValue.levelInfo.starLevelEvents)
			{
			case enum_StarLevelEvents.星级事件_连续吃汉堡:
				go_HumberCombo.SetActive(true);
				go_HumberCombo.GetComponent<cls_ScaleByAnimLine>().PlayAnim(0.2f,false);
				go_HumberCombo.animation.Play();
				label_HumberCombo.text = starValue.i_CountNum.ToString();
				// The combo icon fades from alpha 1 to 0 over the same f_deltaCountTime that
				// UpdateCountDownTime uses to reset the count.
				iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0,"onupdate","UpdateHumberCombo","oncomplete","CompeletHumberCombo","time",starValue.levelInfo.f_deltaCountTime));
				break;
			case enum_StarLevelEvents.星级事件_连续吃金币:
				go_CoinCombo.SetActive(true);
				go_CoinCombo.GetComponent<cls_ScaleByAnimLine>().PlayAnim(0.2f,false);
				go_CoinCombo.animation.Play();
				label_CoinCombo.text = starValue.i_CountNum.ToString();
				// Same display pattern as the burger combo, using the coin widgets.
				iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0,"onupdate","UpdateCoinCombo","oncomplete","CompeletCoinCombo","time",starValue.levelInfo.f_deltaCountTime));
				break;
			case enum_StarLevelEvents.星级事件_连续撞击次数:
				go_HitCombo.SetActive(true);
				go_HitCombo.GetComponent<cls_ScaleByAnimLine>().PlayAnim(0.2f,false);
				go_HitCombo.animation.Play();
				label_HitCombo.text = starValue.i_CountNum.ToString();
				// Same display pattern, using the collision widgets.
				iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0,"onupdate","UpdateHitCombo","oncomplete","CompeletHitCombo","time",starValue.levelInfo.f_deltaCountTime));
				break;
			case enum_StarLevelEvents.星级事件_连续拾取宝箱次数:
				go_BoxCombo.SetActive(true);
				go_BoxCombo.GetComponent<cls_ScaleByAnimLine>().PlayAnim(0.2f,false);
				go_BoxCombo.animation.Play();
				label_BoxCombo.text = starValue.i_CountNum.ToString();
				// Same display pattern, using the chest widgets.
				iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0,"onupdate","UpdateBoxCombo","oncomplete","CompeletBoxCombo","time",starValue.levelInfo.f_deltaCountTime));
				break;	
			}
		}
	}

	/// <summary>
	/// 处理CallBack，分数统计
	/// </summary>
	/// <param name="strName">String name.</param>
	/// <param name="addscore">Addscore.</param>
	/// <param name="lastScore">Last score.</param>
	/// <param name="currentScore">Current score.</param>
	/// <param name="level">Level.</param>
	private void CallBackStarLevelScoreUp(string strName,float addscore,float lastScore,float currentScore,int level)
	{
		if(!string.IsNullOrEmpty(strName))
		{

		}

		// Only the slider animation happens here. The if block above is empty.
		ShowScoreAnim(lastScore,currentScore);

	}
	/// <summary>
	/// 显示涨分动画
	/// </summary>
	/// <param name="f_before">F_before.</param>
	/// <param name="f_after">F_after.</param>
	private void ShowScoreAnim(float f_before , float f_after)
	{
		if(GetComponent<iTween>()!=null)
		{
			// Removes an iTween component on this GameObject before starting another. The combo
			// fades in CallBackShowComboCount also run as iTween on this same GameObject.
			Destroy(GetComponent<iTween>());
		}
		// Pauses the drain until OnCompleteUpdateScore runs.
		b_isReduceScore= false;
		iTween.ValueTo(gameObject,iTween.Hash("from",f_before,"to",f_after,"time",0.3f,"onupdate","UpdateScoreSlider","oncomplete","OnCompleteUpdateScore"));
	}

	private void UpdateScoreSlider(float f_value)
	{
		// The slider shows progress inside the current 100-point band. For example, 250 gives
		// sprite 03 and value 0.5. At exactly 200 it gives sprite 02 and value 0.
		sprite_slide.spriteName = GetLevelSpriteName(f_value);
		if(f_value >= 200)
		{
			f_value -= 200;
		}else if(f_value >= 100)
		{
			f_value -= 100;
		}
		slider_Score.sliderValue = f_value/100;
	}

	private void OnCompleteUpdateScore()
	{
		// Lets UpdateCountDownTime resume the drain.
		b_isReduceScore = true;

	}
	/// <summary>
	/// 获取当前分数条背景名字
	/// </summary>
	/// <returns>The level sprite name.</returns>
	/// <param name="score">Score.</param>
	private string GetLevelSpriteName(float score)
	{
		// 0–100 gives suffix 1, up to 200 gives 2, and above 200 gives 3.
		string strSpriteName = "Ui_Gameface_slide_0";
		if(score <= 100)
		{
			strSpriteName += "1";
		}else if(score <= 200)
		{
			strSpriteName += "2";
		}else
		{
			strSpriteName += "3";
		}
		return strSpriteName ;
	}

	/// <summary>
	/// 处理CallBack，等级提示
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="currentScore">Current score.</param>
	private void CallBackStarLevelLevelUp(int level,float currentScore)
	{

		label_name.text = GetNameByLevel(level);

		ShowMention(GetNameByLevel(level),string.Empty);
		//提升
		sprite_slide.spriteName = GetLevelSpriteName(currentScore);
		// The slider jumps to the new level's value at once, alongside the tween started by
		// ShowScoreAnim.
		slider_Score.sliderValue = GetScoreSlideValue(level,currentScore);
		go_frameEffect2.SetActive(true);
		for(int i = 0 ; i < sprite_stars.Length ; i++)
		{

			// Stars with an index below the level are shown, and the appear effect ends up on the
			// highest one shown.
			if(level > i)
			{
				sprite_stars[i].gameObject.SetActive(true);
				sprite_starsFrame[i].gameObject.SetActive(true);
				go_starEffectAppear.SetActive(true);
				go_starEffectAppear.transform.localPosition = sprite_stars[i].transform.localPosition;
			}else
			{
				sprite_stars[i].gameObject.SetActive(false);

			}
		}
	}

	private void CallBackStarLevelLevelDown(int level,float currentScore)
	{
		label_name.text = GetNameByLevel(level);
		for(int i = 0 ; i < sprite_stars.Length ; i++)
		{
			
			if(level > i)
			{
				sprite_stars[i].gameObject.SetActive(true);
				go_starEffectAppear.SetActive(true);
				// Uses index i + 1, so the last position taken is star number level, the one just
				// removed. sprite_stars must therefore have more than level entries.
				go_starEffectAppear.transform.localPosition = sprite_stars[i+1].transform.localPosition;
			}else
			{
				sprite_stars[i].gameObject.SetActive(false);
			}
		}
	}

	private void ShowScoreDown(int level,float currentScore)
	{
		slider_Score.sliderValue = GetScoreSlideValue(level,currentScore);
		sprite_slide.spriteName = GetLevelSpriteName(currentScore);
	}

	private float GetScoreSlideValue(int level,float currentScore)
	{
		float f_result = 0;
		switch(level)
		{
		// Levels 0 and 1 share the first band. For example, level 1 at 150 gives 0.5.
		case 0:
		case 1:
			if(currentScore <= 100)
			{
				f_result = currentScore/100;
			}else
			{
				f_result = (currentScore - 100)/100;
			}
			break;
		case 2:
			if(currentScore <= 200)
			{
				f_result = (currentScore - 100)/100;
			}else
			{
				f_result = (currentScore - 200)/100;
			}
			break;
		// Above 300, which only happens through ShowBaseScore, the slider stays full at 1.
		case 3:
			if(currentScore <= 300)
			{
				f_result = (currentScore - 200)/100;
			}else
			{
				f_result = 1;
			}
			break;	
		}
		return f_result;
	}

	/// <summary>
	/// Gets the name by level.
	/// </summary>
	/// <returns>The name by level.</returns>
	/// <param name="level">Level.</param>
	private string GetNameByLevel(int level)
	{
		// Levels outside 1–3, including 0, give an empty name.
		string strName = string.Empty;
		switch(level)
		{
		case 1:
			strName = "疯狂积分";
			break;	
		case 2:
			strName = "野蛮冲撞";
			break;	
		case 3:
			strName = "极速残影";
			break;	

		}
		return strName;
	}


	private void OnDrawGizmos() 
	{
		// Draws the star flight path in the Scene view.
		iTween.DrawPath(ts_StarMovePath,Color.red);
	}

	private void Awake()
	{
		// Becomes the singleton. A later instance replaces this reference.
		starLevelManager = this; 
		dic_starLevelInfo.Clear();

		// Indexes the configuration by event name, and the first row for each event wins.
		// GetChallenge and SaveChangeChallenge read this dictionary.
		for(int i = 0 ; i < starLevelInfo.Length ; i ++)
		{
			if(!dic_starLevelInfo.ContainsKey(starLevelInfo[i].starLevelEvents.ToString()))
			{
				dic_starLevelInfo.Add (starLevelInfo [i].starLevelEvents.ToString(),starLevelInfo [i]);
			}
		}


	}

	
	// Update is called once per frame
	void Update () 
	{
		// All time-based work runs from here: the timer, the score drain, level drops and combo
		// resets.
		UpdateCountDownTime();
	}

	void OnDestroy()
	{
		// Clears the shared challenge, so a SaveChangeChallenge after destruction returns early
		// and the next GetChallenge reloads.
		challenge = null;
	}
}
