using UnityEngine;

/// <summary>
/// Starts the named provider objects when this one is enabled and quits them when it is disabled.
/// </summary>
public class DCToggleLink : MonoBehaviour
{
	public string[] linkedObj;

	void OnEnable()
	{
		// With no provider the links are skipped, and they are not retried later.
		if( GameObjectProvider.Instance == null )
		{
			return;
		}

		for( int i = 0 ; i < linkedObj.Length; i++ )
		{
			// active go object with the same name
			
			GameObjectProvider.Instance.StartupObject( linkedObj[i], null );
		}
	}
	
	void OnDisable()
	{
		if( GameObjectProvider.Instance == null )
		{
			return;
		}

		for( int i = 0 ; i < linkedObj.Length; i++ )
		{
			// quit go object with the same name
			
			GameObjectProvider.Instance.QuitObject( linkedObj[i] );
		}
	}
}
