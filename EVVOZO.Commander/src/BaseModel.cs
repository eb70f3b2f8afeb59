/*
 * Serves as a base for view models that keep their bindable values in a name-keyed dictionary and
 * raise PropertyChanged by name. Subclasses register each value with AddValueProperty, read it
 * through the typed getters, and change it through SetValueProperty or SetPropertySilent.
 * SetValueProperty notifies at once, while SetPropertySilent only marks the value dirty until
 * NotifyDirtyProperties raises the pending events. OnLanguageChanged re-announces every public
 * property whose name starts with LOC_, so bindings read their localized text again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EVVOZO.Commander {
	public abstract class BaseModel : INotifyPropertyChanged {
		/// <summary>
		/// Created on first use by CreateDictionary and null until then, which every getter and
		/// setter checks before a lookup.
		/// </summary>
		private Dictionary<string, BoundValue> m_Values;

		public abstract void Close();  // We close the window, housekeeping methods may be called here
		public Localizer Localizer { get; protected set; }
		/// <summary>
		/// The capacity counts only on the first call, and later calls return the existing
		/// dictionary unchanged. A subclass that calls this with its own capacity before any
		/// AddValueProperty therefore sets the size instead of the 5 used there.
		/// </summary>
		protected Dictionary<string, BoundValue> CreateDictionary( int capacity ) {
			if ( null == m_Values ) {
				m_Values = new Dictionary<string, BoundValue> ( capacity );
			}
			return m_Values;
		}

		public virtual void OnLanguageChanged() {
			Type myType = GetType ();
			System.Reflection.PropertyInfo[] properties = myType.GetProperties ();
			// GetProperties returns public properties only, so a non-public LOC_ property raises
			// no event.
			foreach ( System.Reflection.PropertyInfo prop in properties ) {
				if ( prop.Name.StartsWith ( "LOC_", StringComparison.InvariantCulture ) ) {
					FireChangedEvent ( prop.Name );
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void FireChangedEvent( string propName ) {
			PropertyChanged?.Invoke ( this, new System.ComponentModel.PropertyChangedEventArgs ( propName ) );
		}
		#region Create get/set property values

		/// <summary>
		/// Holds one stored value with a flag telling whether a change to it is still unannounced.
		/// Every constructor starts with the flag cleared, and a null string is stored as an empty
		/// string.
		/// </summary>
		protected class BoundValue {
			public BoundValue( bool status ) { IsDirty = false; Value = status; }
			public BoundValue( string value ) { IsDirty = false; Value = value ?? string.Empty; }
			public BoundValue( int value ) { IsDirty = false; Value = value; }
			public BoundValue( object value ) { IsDirty = false; Value = value; }
			public bool IsDirty { get; set; }
			public object Value { get; set; }
		}
		protected void AddValueProperty( string propName, string value ) {
			// Assigning through the indexer replaces an existing entry of the same name without
			// raising an event and resets its dirty flag.
			_ = CreateDictionary ( 5 )[propName] = new BoundValue ( value );
		}
		protected void AddValueProperty( string propName, int value ) {
			_ = CreateDictionary ( 5 )[propName] = new BoundValue ( value );
		}
		protected void AddValueProperty( string propName, bool value ) {
			_ = CreateDictionary ( 5 )[propName] = new BoundValue ( value );
		}
		protected void AddValueProperty( string propName, object value ) {
			_ = CreateDictionary ( 5 )[propName] = new BoundValue ( value );
		}
		/// <summary>
		/// A change happens only when the name is registered and its stored value is a non-null T
		/// that differs by Equals. An entry holding null or another type is left as is and false is
		/// returned. For example, an entry added as the int 5 ignores SetValueProperty with the
		/// string "6".
		/// </summary>
		private bool SetValue<T>( string propName, T value, bool silent ) {
			if ( null != m_Values ) {
				if ( m_Values.TryGetValue ( propName, out BoundValue bv ) ) {
					if ( bv.Value is T prevValue ) {
						if ( !prevValue.Equals ( value ) ) {
							bv.Value = value;
							// A notified change clears a flag left by an earlier silent change,
							// since its event has now been raised.
							bv.IsDirty = silent;  // Remember that this property was changed silently
							if ( !silent ) {
								FireChangedEvent ( propName );
							}
							return true;
						}
					}
				}
			}
			return false;
		}
		protected bool SetValueProperty( string propName, string value ) {
			return SetValue ( propName, value ?? string.Empty, false );
		}
		protected bool SetPropertySilent( string propName, string value ) {
			return SetValue ( propName, value ?? string.Empty, true );
		}
		protected bool SetValueProperty( string propName, Boolean status ) {
			return SetValue ( propName, status, false );
		}
		protected bool SetPropertySilent( string propName, Boolean status ) {
			return SetValue ( propName, status, true );
		}
		protected bool SetValueProperty( string propName, int value ) {
			return SetValue ( propName, value, false );
		}
		protected bool SetPropertySilent( string propName, int value ) {
			return SetValue ( propName, value, true );
		}
		protected bool SetValueProperty( string propName, object value ) {
			return SetValue ( propName, value, false );
		}
		protected bool SetPropertySilent( string propName, object value ) {
			return SetValue ( propName, value, true );
		}
		/// <summary>
		/// Treats the string value as the name of the selected option. After the stored selection
		/// changes, events fire for propName, then for the previously stored name, then for the new
		/// one. For example, going from "Left" to "Right" raises propName, "Left" and "Right", so
		/// bindings on both options refresh.
		/// </summary>
		protected bool SetRadioProperty( string propName, string value ) {
			string lastSelected = string.Empty;
			if ( null != m_Values && m_Values.TryGetValue ( propName, out BoundValue bv ) ) {
				lastSelected = bv.Value as string;
			}
			bool changed = SetValue ( propName, value, false );
			if ( changed && null != PropertyChanged ) {
				if ( null != lastSelected ) {
					FireChangedEvent ( lastSelected );
				}
				FireChangedEvent ( value );
			}
			return changed;
		}
		protected string GetStringProperty( string propName, string defaultValue = "" ) {
			if ( null != m_Values && m_Values.TryGetValue ( propName, out BoundValue bv ) ) {
				if ( bv.Value is string value ) {
					return value;
				}
			}
			return defaultValue;
		}
		protected Boolean GetStatusProperty( string propName, Boolean defaultValue = false ) {
			if ( null != m_Values && m_Values.TryGetValue ( propName, out BoundValue bv ) ) {
				// Any stored value other than boolean true gives false; the default applies only
				// when the name is not registered.
				return true.Equals ( bv.Value );
			}
			return defaultValue;
		}
		protected int GetIntegerProperty( string propName, int defaultValue ) {
			if ( null != m_Values && m_Values.TryGetValue ( propName, out BoundValue bv ) ) {
				if ( bv.Value is int value ) {
					return value;
				}
			}
			return defaultValue;
		}
		protected object GetObjectProperty( string propName, object defaultValue ) {
			if ( null != m_Values && m_Values.TryGetValue ( propName, out BoundValue bv ) ) {
				// A stored null yields the default as well.
				if ( null != bv.Value ) {
					return bv.Value;
				}
			}
			return defaultValue;
		}
		// Update all silenty changed properties
		protected void NotifyDirtyProperties() {
			if ( null != m_Values ) {
				// Only the flag on each stored object changes, not the dictionary itself, so flags
				// can be cleared while enumerating.
				foreach ( KeyValuePair<string, BoundValue> item in m_Values ) {
					if ( item.Value.IsDirty ) {
						FireChangedEvent ( item.Key );
						item.Value.IsDirty = false;
					}
				}
			}
		}
		#endregion Create get/set property values
	}
}
