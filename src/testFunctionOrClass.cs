using UnityEngine;

public class testFunctionOrClass : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Each observer is registered under a notification name that matches a public method on
		// this component.
		cls_NotificationCenter.DefaultCenter.AddObserver( this , "test" );
		cls_NotificationCenter.DefaultCenter.AddObserver( this , "test123" );
		
		// Posting "test123" after both registrations should reach only test123(), which shows the
		// name picks the method.
		cls_NotificationCenter.DefaultCenter.PostNotification( this , "test123" );
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void test()
	{
		Debug.Log("i am here ");
	}
	
	public void test123()
	{
		Debug.Log("i am here 123");
	}
	
}
