using System;
using Xamarin.Forms;

namespace FenviVex.Control
{
	public class LongPressMaskingView : ContentView
	{
		public LongPressMaskingView()
		{
		}
		// A new event which will be used 
		// when the user long presses a button
		public event EventHandler LongPressActivated;
		public event EventHandler LongPressEnd;
		public event EventHandler TapUPed;

		public event EventHandler Swiping_Left;
		public event EventHandler Swiping_Right;

		public void Hand_Swiping_Left(object sender, EventArgs e)
		{
			// The null check runs inside the queued callback, so it sees the subscribers present
			// when the callback runs, not when the method was called.
			Device.BeginInvokeOnMainThread(() =>
			{
				if (Swiping_Left != null)
				{
					Swiping_Left(this, new EventArgs());
				}
			});
		}

		public void Hand_Swiping_Right(object sender, EventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				if (Swiping_Right != null)
				{
					Swiping_Right(this, new EventArgs());
				}
			});
		}

		public void HandTapUped(object sender, EventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				if (TapUPed != null)
				{
					TapUPed(this, new EventArgs());
				}
			});
		}
		public void HandleLongPress_End(object sender, EventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				if (LongPressEnd != null)
				{
					LongPressEnd(this, new EventArgs());
				}
			});
		}
		public void HandleLongPress(object sender, EventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				if (LongPressActivated != null)
				{
					// Trigger the publicly accessible LongPressActivated event 
					LongPressActivated(this, new EventArgs());
				}
			});
		}
	}
}
