/*
 * One leaderboard row: IntialItem shows rank, name and score from a RankView and keeps it, and
 * CallBackAddFriend later builds a friend-info message from that stored entry and opens the
 * user-info panel.
 */
using System;
using UnityEngine;

public class LeaderBoardItem : MonoBehaviour
{
	public UILabel label_Rank;

	public UILabel label_Name;

	public UILabel label_Score;

	public GameObject addFriendButton;

	private RankView rankView;

	public void IntialItem(RankView rv, int rank)
	{
		this.rankView = rv;
		this.label_Rank.text = rank.ToString();
		this.label_Name.text = rv.name;
		this.label_Score.text = rv.value.ToString();
		// A zero f field removes the add-friend button for this row.
		if (rv.f == 0)
		{
			UnityEngine.Object.Destroy(this.addFriendButton);
		}
	}

	/// <summary>
	/// Reads rankView, so it depends on IntialItem having run first.
	/// </summary>
	private void CallBackAddFriend()
	{
		MSG_RoomFriendInfo roomFriendInfo = new MSG_RoomFriendInfo();
		roomFriendInfo.id = cls_PlayerData.GetPlayerData().GetMyAnimal().animalId;
		roomFriendInfo.fName = this.rankView.name;
		roomFriendInfo.fAccount = this.rankView.ac;
		roomFriendInfo.fId = this.rankView.id;
		roomFriendInfo.image = this.rankView.h;
		TalkingManager.GetTalkingManager().ShowUserInfoUI2(roomFriendInfo);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
