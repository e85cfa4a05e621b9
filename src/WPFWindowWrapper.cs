using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Threading;
using WinForms = System.Windows.Forms;
using Drawing = System.Drawing;

namespace CommonLibrary
{
	/// <summary>
	/// An object which represents a winforms window (that works with the WindowInteropHelper object)
	/// </summary>
	public class WinFormsWindowHandleWrapper : WinForms.IWin32Window
	{
		public WinFormsWindowHandleWrapper( IntPtr Handle )
		{
			this.Handle = Handle ;
		}
		public IntPtr Handle { get ; private set ; }
	}

	/// <summary>
	/// A custom WPF window that helps WPF play nice with winforms.
	/// </summary>
	public class WPFWindowWrapper : System.Windows.Window
	{
		public WPFWindowWrapper()
		{
			// F1 routes ApplicationCommands.Help here. CanExecuteHelp keeps it disabled until both
			// the help file name and the topic are set.
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding( System.Windows.Input.ApplicationCommands.Help, F1Help_Pressed, CanExecuteHelp ) ) ;
			Loaded += WPFWindowWrapper_Loaded ;
		}

		bool WPFWindowWrapperHasBeenLoaded {get; set;}

		private void WPFWindowWrapper_Loaded( object sender, RoutedEventArgs e )
		{
			// The flag together with the unsubscribe ensures the setup runs once, even if Loaded
			// fires again.
			if ( ! WPFWindowWrapperHasBeenLoaded )
			{
				WPFWindowWrapperHasBeenLoaded = true ;
				this.Loaded -= WPFWindowWrapper_Loaded ;
				try 
				{
					// This needs the window's presentation source, which exists by Loaded. Any
					// failure is swallowed, so the window still shows with default rendering.
					this.ForceSoftwareMode() ;
				}
				catch {}
			}
		}

		// http://social.msdn.microsoft.com/Forums/en/wpf/thread/f3a4bb7b-7f8c-47a1-b9eb-f546e7909b47
		// fixes a bunch of problems, including jitter if mouse gets close to the right-side or bottom-edge of the window at the time of minimizing, etc.
		private void ForceSoftwareMode()
		{
			var hwndTarget = System.Windows.PresentationSource.FromVisual(this).CompositionTarget as System.Windows.Interop.HwndTarget ;
			if ( hwndTarget != null )
				hwndTarget.RenderMode = RenderMode.SoftwareOnly ;

		}

		/// <summary>
		/// The help file name.
		/// </summary>
		public string HelpFileName { get; set ; }

		/// <summary>
		/// The relevant help topic.
		/// </summary>
		public string HelpFileTopic { get; set ; }

		/// <summary>
		/// Get the window's handle. So you can do create an owner relation to a new winforms popup, for instance.
		/// </summary>
		/// <returns></returns>
		public WinFormsWindowHandleWrapper GetWindowHandle()
		{
			// Before the window is shown, its native window does not exist and this handle is
			// IntPtr.Zero.
			return new WinFormsWindowHandleWrapper( new WindowInteropHelper( this ).Handle ) ;
		}

		/// <summary>
		/// You can set the window's icon via an object of type System.Drawing.Icon
		/// </summary>
		public void SetIconFromWinFormsIcon( Drawing.Icon WinFormsIcon )
		{
			// Converts Drawing.Icon -> Drawing.Bitmap -> PNG bytes -> MemoryStream -> PngBitmapDecoder -> frame[0] (first image in PNG) -> eventually a System.Windows.Media.ImageSource (which can be assigned to .Icon)
			MemoryStream ms = new MemoryStream() ;
			using ( Drawing.Bitmap bitmap = WinFormsIcon.ToBitmap() )
				bitmap.Save( ms, Drawing.Imaging.ImageFormat.Png ) ;
			// Save leaves the stream at its end, so rewind it for the decoder to read from the
			// first byte.
			ms.Seek( 0, System.IO.SeekOrigin.Begin ) ;
			this.Icon = new PngBitmapDecoder( ms, BitmapCreateOptions.None, BitmapCacheOption.Default ).Frames[0] ;
		}

		// *** private methods ***

		void CanExecuteHelp( object sender, CanExecuteRoutedEventArgs e )
		{
			e.CanExecute =  ! string.IsNullOrEmpty( HelpFileName ) && ! string.IsNullOrEmpty( HelpFileTopic ) ;
		}

		void F1Help_Pressed( object sender, ExecutedRoutedEventArgs e )
		{
			// A null parent means the help window has no owner window.
			WinForms.Help.ShowHelp( null, HelpFileName, HelpFileTopic ) ;
		}
	}
}
