/*
 * Logs in as a guest, then checks the hall's nickname and gold labels, a received module 4 action
 * 405 entry, and a saved prop file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void GuestLoginReachesTheHallWithTheProfile()
	{
		HallManager hall = LoginAsGuest();

		Assert.Equal("Panda", hall.m_nickName.GetComponent<UILabel>().text);
		Assert.Equal("1000", hall.m_Gold.GetComponent<UILabel>().text);
		Assert.Contains(server.Received, r => r.Module == "4" && r.Action == "405");
		Assert.True(File.Exists(Path.Combine(dataFolder, "prop")));
	}
}
