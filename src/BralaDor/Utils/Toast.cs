// Android's toast is a device service and is not rebuilt: the message goes to the log.
using UnityEngine;

namespace BralaDor.Utils
{
	public class Toast
	{
		public void showToastOnUiThread(string message)
		{
			Debug.Log("Toast: " + message);
		}
	}
}
