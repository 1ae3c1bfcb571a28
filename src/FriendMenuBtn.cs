/// <summary>
/// The three buttons of the friend menu; the selected one is highlighted.
/// </summary>
public enum FriendMenuBtn
{
	FriendList,
	RequestAccept,
	SearchFriend,
}
