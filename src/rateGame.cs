/*
 * Opens the rating popup 10 s after start when the user's level passes the threshold for the
 * current rated_game value (above 2 for 0, above 4 for -1, above 6 for -2), never for the demo
 * user. Start calls itself again each second until User.me exists.
 */
using UnityEngine;
using Ricimi;

public class rateGame : MonoBehaviour {

	public PopupOpener prefab;

	public void Start ()
	{
		if ( User.me == null )
		{
			Invoke ( "Start", 1.0f );
		} else {
			if ( User.me.username == "demo" )
			{
				return;
			}
			if ( User.me.level > 2 && User.me.rated_game == 0 )
			{
				Invoke ( "OpenPrefab", 10f );
			} else if ( User.me.level > 4 && User.me.rated_game == -1 )
			{
				Invoke ( "OpenPrefab", 10f );
			} else if ( User.me.level > 6 && User.me.rated_game == -2 )
			{
				Invoke ( "OpenPrefab", 10f );
			}			
		}
	}

	public void OpenPrefab ()
	{		
		prefab.OpenPopup ();
	}
}
