using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Observers register under a notification name; posting the name calls the method of that name
/// on each of them.
/// </summary>
public class cls_NotificationCenter
{
	public static readonly cls_NotificationCenter DefaultCenter = new cls_NotificationCenter();

	private Dictionary<string, List<Component>> dic_Observers = new Dictionary<string, List<Component>>();

	public void AddObserver(Component observer, string name)
	{
		if (!dic_Observers.ContainsKey(name))
		{
			dic_Observers[name] = new List<Component>();
		}
		if (!dic_Observers[name].Contains(observer))
		{
			dic_Observers[name].Add(observer);
		}
	}

	public void PostNotification(Component sender, string name)
	{
		if (!dic_Observers.ContainsKey(name))
		{
			return;
		}
		foreach (Component observer in dic_Observers[name].ToArray())
		{
			if (observer)
			{
				observer.gameObject.SendMessage(name, sender, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
