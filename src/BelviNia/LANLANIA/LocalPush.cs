/*
 * Wraps two native functions linked into the app binary as instance methods of a singleton: one
 * schedules a local notification from a time value and a message, and the other calls the native
 * cancel.
 */
using System.Runtime.InteropServices;
using AOT;
using BelviNia.LANLANIA;

namespace BelviNia.LANLANIA
{
	public class LocalPush : MonoSingleton<LocalPush>
	{
		#region Method

		[DllImport ( "__Internal" )]
		static extern void registerLocalNotification(int notifyTime,string message);
		
		[DllImport ( "__Internal" )]
		static extern void cancelLocalNotification();

		
		#endregion		
		
        public void RegisterLocalNotification ( int notifyTime, string message )
        {
            registerLocalNotification ( notifyTime,message );
        }

        public void CancelLocalNotification ()
        {
            cancelLocalNotification ();
        }
    }
}
