/*
 * Edits an IPv4 address in four text boxes tied to one string dependency property. Setting IpValue
 * splits the string on dots into the boxes. Each box's TextChanged then checks that its text fits
 * a byte and writes the four boxes back into IpValue, joined by dots, which runs the split again
 * with the same texts. Preview key handlers move focus between neighbouring boxes on dot, space
 * and arrow keys. Preview text handlers let through only single digits, up to three per box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Media;
using EVVOZO.Commander.Properties;

namespace EVVOZO.Commander {
	public partial class IpAddressCtrl : UserControl {
		public static readonly DependencyProperty DepIpValue = DependencyProperty.Register( "IpValue", typeof( string ), typeof( IpAddressCtrl ), new PropertyMetadata( string.Empty, OnIpChanged ) );
		public string IpValue {
			get => (string) GetValue ( DepIpValue );
			set => SetValue ( DepIpValue, value );
		}
		public string InvalidIpMsg { get; set; }

		public IpAddressCtrl() {
			InitializeComponent ();
		}
		private static void OnIpChanged( DependencyObject obj, DependencyPropertyChangedEventArgs args ) {
			IpAddressCtrl ctrl = (IpAddressCtrl) obj;
			string ip = (string) args.NewValue;
			// Four empty boxes join to "...", which is stored as an empty string instead; the
			// nested callback for the empty string then leaves all boxes empty.
			if ( "...".Equals( ip ) ) {
				ctrl.IpValue = string.Empty;
				return;
			}
			
			string[] parts = ( null == ip ) ? new string[0] : ip.Split( '.' );
			ctrl.txbBlock1.Text = (parts.Length > 0)? parts[0] : string.Empty;
			ctrl.txbBlock2.Text = (parts.Length > 1)? parts[1] : string.Empty;
			ctrl.txbBlock3.Text = (parts.Length > 2)? parts[2] : string.Empty;
			ctrl.txbBlock4.Text = (parts.Length > 3)? parts[3] : string.Empty;
		}
		/// <summary>
		/// Marking the key handled keeps the active box from also processing it, so Back deletes
		/// nothing and Right does not move the old caret. The caret goes to the end of the target
		/// box.
		/// </summary>
		private void JumpTo( TextBox txbField, KeyEventArgs e ) {
			e.Handled = true;
			txbField.Focus ();
			txbField.CaretIndex = txbField.Text.Length;
		}
		/// <summary>
		/// Returns true for every key it owns, including Right when the caret is not at the end, so
		/// callers skip the left-jump check. In that case the key is not handled and the caret
		/// moves inside the box as usual.
		/// </summary>
		private bool CheckJumpRight( TextBox txbActive, TextBox txbRight, KeyEventArgs e ) {
			switch ( e.Key ) {
				case Key.Space:
				case Key.OemPeriod:
				case Key.Decimal:
					JumpTo ( txbRight, e );
					// Selecting all lets the next typed digits replace the old text of that box.
					txbRight.SelectAll ();
					return true;
				case Key.Right:
					if ( txbActive.Text.Length == 0 || txbActive.CaretIndex == txbActive.Text.Length ) {
						JumpTo ( txbRight, e );
					}
					return true;
			}
			return false;
		}
		private bool CheckJumpLeft( TextBox txbActive, TextBox txbLeft, KeyEventArgs e ) {
			// A jump left happens only from an empty box or with the caret at its start.
			bool jump = ( txbActive.Text.Length == 0 || txbActive.CaretIndex == 0 );
			switch ( e.Key ) {
				case Key.Left:
					if ( jump ) {
						JumpTo ( txbLeft, e );
					}
					return true;
				case Key.Back:
					// With text selected, Back is left to the box so it deletes the selection.
					if ( jump && txbActive.SelectionLength == 0 ) {
						JumpTo ( txbLeft, e );
					}
					return true;
			}
			return false;
		}
		private void CheckInput( TextBox txbActive, TextBox txbRight, TextCompositionEventArgs e ) {
			// Input methods may send no character or several at once; only a single digit passes.
			if ( e.Text.Length != 1 || !Char.IsDigit ( e.Text [ 0 ] ) ) {
				e.Handled = true;
				SystemSounds.Beep.Play ();
				return;
			}
			// A fourth digit is refused unless a selection is about to be replaced. Focus then
			// moves to the next box so typing continues there, except in the last box, whose right
			// neighbour is itself.
			if ( txbActive.Text.Length == 3 && txbActive.SelectionLength == 0 ) {
				e.Handled = true;
				SystemSounds.Beep.Play ();
				if ( txbActive != txbBlock4 ) {
					txbRight.Focus ();
					txbRight.SelectAll ();
				}
			}
		}
		private void OnTextChange( TextBox txbActive, TextBox txbRight ) {
			// Typed text holds only digits, but pasted or assigned text may hold anything, so every
			// non-empty box is checked. For example, "255" passes and "256" or "ab" fails.
			if (txbActive.Text.Length > 0) {
				try {
					Convert.ToByte ( txbActive.Text );
				} catch (Exception ex) when ( ex is FormatException || ex is OverflowException ) {
					// Clearing raises TextChanged again with an empty box, and that nested call
					// writes the shortened address to IpValue before this return.
					txbActive.Clear ();
					txbActive.Focus ();
					SystemSounds.Beep.Play ();
					if ( !string.IsNullOrWhiteSpace( InvalidIpMsg ) ) {
						MessageBox.Show ( InvalidIpMsg, Properties.Resources.APP_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning );
					}
					return;
				}
				// With three digits typed into this box, focus moves on unless the caret sits at
				// index 2 or this is the last box. Text assigned from code moves no focus.
				if ( txbActive.Text.Length == 3 && txbActive.IsKeyboardFocused && txbActive.CaretIndex != 2 && txbActive != txbBlock4 ) {
					txbRight.CaretIndex = txbRight.Text.Length;
					txbRight.SelectAll ();
					txbRight.Focus ();
				}
			}
			// Empty boxes give empty parts; for example, boxes 192, 168, empty and empty join to
			// "192.168..".
			string ipv4 = $"{txbBlock1.Text}.{txbBlock2.Text}.{txbBlock3.Text}.{txbBlock4.Text}";
			SetValue ( DepIpValue, ipv4 );
		}
		// --- Block 01 ---
		private void OnB01PreviewKeyDown( object sender, KeyEventArgs e ) {
			CheckJumpRight ( txbBlock1, txbBlock2, e );
		}
		// --- Block 02 ---
		private void OnB02PreviewKeyDown( object sender, KeyEventArgs e ) {
			if( !CheckJumpRight ( txbBlock2, txbBlock3, e ) ) {
				CheckJumpLeft ( txbBlock2, txbBlock1, e );
			}
		}
		// --- Block 03 ---
		private void OnB03PreviewKeyDown( object sender, KeyEventArgs e ) {
			if( !CheckJumpRight ( txbBlock3, txbBlock4, e ) ) {
				CheckJumpLeft ( txbBlock3, txbBlock2, e );
			}
		}
		// --- Block 04 ---
		private void OnB04PreviewKeyDown( object sender, KeyEventArgs e ) {
			CheckJumpLeft ( txbBlock4, txbBlock3, e );
			// The last box has no right neighbour, so Space is swallowed with a beep here.
			if ( e.Key == Key.Space ) {
				SystemSounds.Beep.Play ();
				e.Handled = true;
			}
		}
		// --- Validate Input ---
		private void OnB01PreviewTextInput( object sender, TextCompositionEventArgs e ) {
			CheckInput ( txbBlock1, txbBlock2, e );
		}
		private void OnB02PreviewTextInput( object sender, TextCompositionEventArgs e ) {
			CheckInput ( txbBlock2, txbBlock3, e );
		}
		private void OnB03PreviewTextInput( object sender, TextCompositionEventArgs e ) {
			CheckInput ( txbBlock3, txbBlock4, e );
		}
		private void OnB04PreviewTextInput( object sender, TextCompositionEventArgs e ) {
			CheckInput ( txbBlock4, txbBlock4, e );
		}
		// --- TextChanged ---
		private void OnB01TextChanged( object sender, TextChangedEventArgs e ) {
			OnTextChange ( txbBlock1, txbBlock2 );
		}
		private void OnB02TextChanged( object sender, TextChangedEventArgs e ) {
			OnTextChange ( txbBlock2, txbBlock3 );
		}
		private void OnB03TextChanged( object sender, TextChangedEventArgs e ) {
			OnTextChange ( txbBlock3, txbBlock4 );
		}
		private void OnB04TextChanged( object sender, TextChangedEventArgs e ) {
			OnTextChange ( txbBlock4, txbBlock4 );   // Last in line, nothing to jump to
		}
	}
}
