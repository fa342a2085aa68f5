/*
 * Google Play Games dialog. The Connect button is enabled only while not connected; its state is
 * refreshed when the dialog is enabled and on every GPGSController.OnConnected event. The
 * achievements and leaderboards buttons open their views only when connected; otherwise a toast
 * explains the current status. The handler is subscribed in Awake and removed in OnDestroy, so the
 * static event stops calling into a destroyed dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;
using BralaDor.Utils;

namespace BralaDor.UI
{
	public class DialogGooglePlay : ModalDialog
	{
		public Button butConnect;
		private Toast toast = new Toast();

		protected override void OnEnable()
		{
			base.OnEnable();
			ConnectButtonStatus();
		}

		void Awake() 
		{
			GPGSController.OnConnected += OnConnected;
		}
		
		void OnDestroy() 
		{
			GPGSController.OnConnected -= OnConnected;
		}
		
		public void ConnectButtonStatus()
		{
			// The alpha of every child graphic follows interactable: 1 when enabled and 0.5 when
			// disabled, so the dimming matches the button state.
			butConnect.interactable = !GPGSController.s_Instance.isConnected();
			
			foreach(MaskableGraphic g in butConnect.GetComponentsInChildren<MaskableGraphic>())
			{
				Color c = g.color;
				c.a = butConnect.interactable ? 1f : 0.5f;
				g.color = c;
			}			
		}

		private void OnConnected(bool result)
		{
			ConnectButtonStatus();
		}
		
		private void MessageConnected(ConnectStatus status)
		{
			// Only None (not signed in) and Connecting show a message; Connected shows nothing.
			if(status == ConnectStatus.None)
			{
				toast.showToastOnUiThread(Lang._("Not connected yet. Please wait or click the Connect button."));
			}
			else
			if(status == ConnectStatus.Connecting)
			{
				toast.showToastOnUiThread(Lang._("Connecting. Please wait."));
			}		
		}
		
		public void OnConnectClick()
		{
			ConnectStatus status = GPGSController.s_Instance.GetConnectStatus();
			if(status == ConnectStatus.None)
			{
				GPGSController.s_Instance.Connect();
				// The status is set to Connecting locally so the toast describes the request just
				// sent without asking for the status again.
				status = ConnectStatus.Connecting;
			}	
			MessageConnected(status);
		}
		
		public void OnAchievementsClick()
		{
			ConnectStatus status = GPGSController.s_Instance.GetConnectStatus();
			if(status == ConnectStatus.Connected)
			{
				GPGSController.s_Instance.ShowAchievements();
			}
			MessageConnected(status);
		}
		
		public void OnLeaderbordsClick()
		{
			ConnectStatus status = GPGSController.s_Instance.GetConnectStatus();
			if(status == ConnectStatus.Connected)
			{
				GPGSController.s_Instance.ShowLeaderboards();
			}
			MessageConnected(status);
		}
	}
}
