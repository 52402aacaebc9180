// Stand-in for the analytics service: design events are written to the log, nothing is sent.
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent (string eventName)
	{
		Debug.Log ("[GA] " + eventName);
	}
}
