/*
 * Parses a JSON friends list into id and first-name entries, kept in step with two parallel
 * per-index lists: database ids added by SetFriendId and pictures added by the FriendPicture
 * coroutine. FriendDataNotFound removes one index from all three lists. FillFriendList shows up to
 * the current cap; PrepareToLoadMoreFriends raises the cap by three, and CleanFriends empties the
 * lists and resets the cap.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Facebook.MiniJSON;
using UnityEngine;

public class FriendsManager
{
	//elements of Friends FB
	private List<FriendQueryData> fbFriends; 
	//is Friend a TP player and what his DB id
	private List<int> friendsDBids;
	//textures of the profile pictures
	private List<Texture2D> friendPics;
	//flag to indicate that friends have been loaded
	private bool _friendsLoaded;
	private int totalFriendsLoaded;
	//how many friends showed in first round
	private int _currentMaxFriends;

	public FriendsManager ()
	{
		_currentMaxFriends = 3;
		totalFriendsLoaded = 0;
		_friendsLoaded = false;
		friendsDBids = new List<int> ();
		friendPics = new List<Texture2D> ();
	}

	public void ParseFriends (string graphResult)
	{
		// Expects an object holding a "data" array of objects; any other shape makes these casts
		// throw.
		Dictionary<string,object> json = (Dictionary<string,object>)Json.Deserialize (graphResult);
		List<object> dataJson = (List<object>)json ["data"];
		// An empty array leaves fbFriends as it was, which is null before the first non-empty
		// parse.
		if (dataJson.Count > 0) {
			fbFriends = new List<FriendQueryData> ();
			for (int i = 0; i < dataJson.Count; i++) {
				FriendQueryData element = new FriendQueryData (); 
				element.id = GetDataValueForKey ((Dictionary<string,object>)dataJson [i], "id");
				element.first_name = GetDataValueForKey ((Dictionary<string,object>)dataJson [i], "first_name");
				// Entries with no "id" are dropped, so indexes refer to the filtered list.
				if (element.id != string.Empty)
					fbFriends.Add (element);
			}
		}
	}

	internal int GetFriendDBID (int index)
	{
		return friendsDBids [index];
	}

	[Serializable]
	public class BasicInfoQuery
	{
		public int level;
		public int wongames;

		public BasicInfoQuery (int l, int g)
		{
			level = l;
			wongames = g;
		}
	}

	internal void PrepareToLoadMoreFriends ()
	{
		_friendsLoaded = false;
		_currentMaxFriends += 3;
	}

	internal void LoadMoreFriends ()
	{
		_friendsLoaded = false;
	}

	internal bool HasMoreFriends ()
	{
		return (totalFriendsLoaded < fbFriends.Count);
	}

	string GetDataValueForKey (Dictionary<string,object> dict, string key)
	{
		object objectValue; 
		// A missing key gives an empty string; a non-string value makes the cast throw.
		if (dict.TryGetValue (key, out objectValue))
			return (string)objectValue;       
        return string.Empty;
	}

	internal string GetFriendName (int index)
	{
		return fbFriends [index].first_name;
	}

	public int Count ()
	{
		if (fbFriends != null)
			return fbFriends.Count;
		return 0;
	}

	public int CurrentLoadedFriends ()
	{
		return totalFriendsLoaded;
	}

	public string GetFriendId (int index)
	{
		return fbFriends [index].id;
	}

	public IEnumerator FriendPicture (string url)
	{
		WWW wwwpic = new WWW (url);
		yield return wwwpic;  // Wait for the image download
		if (wwwpic.texture != null) {
			friendPics.Add (wwwpic.texture);
		} else {
			// A failed download still adds a 0x0 texture, so each call adds exactly one picture.
			friendPics.Add (new Texture2D (0, 0));
		}
	}
	
	public void SetFriendId (int i)
	{
		friendsDBids.Add (i);
		
	}
	internal void FriendDataNotFound (int friend_index)
	{
		// The index must exist in all three lists, and removing it from each keeps them aligned.
		fbFriends.RemoveAt (friend_index); 
		friendsDBids.RemoveAt (friend_index); 
		friendPics.RemoveAt (friend_index); 
	}

	#region Friend instance

	public struct FriendQueryData
	{
		public string first_name;

		public string id;
	}
	#endregion

	public void GetFriendPicture (int index, out Texture2D texture)
	{
		if (index < friendPics.Count) {
			texture = friendPics [index];
		} else {
			texture = new Texture2D (0, 0);
		}
	}

	internal void CleanFriends ()
	{
		if (fbFriends != null) {
			fbFriends.Clear ();
			friendsDBids.Clear ();
			friendPics.Clear ();
		}
		_friendsLoaded = false;
		// After a clean the cap is five, not the constructor's three.
		_currentMaxFriends = 5;
		totalFriendsLoaded = 0;
	}

	internal void FillFriendList ()
	{
		if (fbFriends != null) {
			// With a cap of 6 and 4 friends this gives 4, so HasMoreFriends returns false.
			totalFriendsLoaded = Math.Min (_currentMaxFriends, fbFriends.Count);
			_friendsLoaded = true;
		}
	}
}
