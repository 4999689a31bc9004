namespace PriveNex
{
	using System;
    using ObjC = System.Runtime.InteropServices.ComVisibleAttribute;
    using ObjClass = System.Runtime.InteropServices.ClassInterfaceAttribute;
    using ObjClassType = System.Runtime.InteropServices.ClassInterfaceType;
    using ObjG = System.Runtime.InteropServices.GuidAttribute;
    using ObjP = System.Runtime.InteropServices.ProgIdAttribute;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
		
		#region Config
		/// <summary>
		/// Class representing the settings file for the application
		/// </summary>
		[Serializable]
		public class Settings_Deprecated : System.Runtime.Serialization.ISerializable
		{
		    bool isChanged = false;
		    
			/// <summary>
			/// A collection of templates to be used when creating new sketches
			/// </summary>
			public AreaList AreaTemplates = new AreaList();
			
			/// <summary>
			/// A collection of labels that can be used in a sketch
			/// </summary>
			public LabelList LabelTemplates = new LabelList();
			
			/// <summary>
			/// Constructor
			/// </summary>
			public Settings_Deprecated ()
			{
			    // Any label or area template added or removed marks the settings as changed.
			    LabelTemplates.ControlRemoved += new Action<Label>(LabelTemplatesChanged);
			    LabelTemplates.ControlAdded += new Action<Label>(LabelTemplatesChanged);
			    AreaTemplates.ControlAdded += new Action<Area>(Changed);
			    AreaTemplates.ControlRemoved += new Action<Area>(Changed);
			}

            void LabelTemplatesChanged(Label obj)
            {
                this.IsChanged = true;
            }

            private void Changed(Area obj)
            {
                this.IsChanged = true;
            }

		    public bool IsChanged
		    {
		        get
		        {
		            return this.isChanged;
		        }
		        set
		        {
		            this.isChanged = value;
		        }
		    }
		
			/// <summary>
			/// Copy constructor
			/// </summary>
			/// <param name="settings"></param>
			public Settings_Deprecated (Settings_Deprecated settings) : this()
			{
				// The copied lists replace the ones created by this(), so the event handlers
				// are attached to the copies again.
				AreaTemplates = new AreaList(settings.AreaTemplates);
				LabelTemplates = new LabelList(settings.LabelTemplates);
				AreaTemplates.ControlAdded += new Action<Area>(Changed);
				AreaTemplates.ControlRemoved += new Action<Area>(Changed);
				LabelTemplates.ControlRemoved += new Action<Label>(LabelTemplatesChanged);
				LabelTemplates.ControlAdded += new Action<Label>(LabelTemplatesChanged);
			}
		
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="info"></param>
			/// <param name="context"></param>
			public Settings_Deprecated (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : this()
			{
			    // The label list may be missing from a stored file, so a failed read keeps the
			    // empty list instead of stopping the load. The area list has no such fallback.
			    try 
			    {
			        LabelTemplates = (LabelList)info.GetValue("LabelList", typeof(LabelList));
			        LabelTemplates.ControlRemoved += new Action<Label>(LabelTemplatesChanged);
			        LabelTemplates.ControlAdded += new Action<Label>(LabelTemplatesChanged);
			    }
			    catch (SerializationException )
			    {}
			    
				AreaTemplates = (AreaList)info.GetValue("AreaList", typeof(AreaList));
				AreaTemplates.ControlAdded += new Action<Area>(Changed);
				AreaTemplates.ControlRemoved += new Action<Area>(Changed);
			}
			
			[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
			public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			{
				// The keys written here must match the ones read in the deserializing constructor.
				info.AddValue("LabelList", LabelTemplates, typeof(LabelList));
				info.AddValue("AreaList", AreaTemplates, typeof(AreaList));
			}
		}
		#endregion
}
