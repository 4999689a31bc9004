/*
 * Holds the descriptive text of a sketch, such as case and file numbers, addresses, borrower,
 * lender and appraiser, and keeps a sorted history of values entered for some of those fields.
 * Both serializable classes use ISerializable with one named entry per field, so the key strings
 * read in each constructor must match those written by GetObjectData. SketchInformationHistory
 * collects values from a SketchInformation through AddAllMembersFromInfo. PropertyInfo carries no
 * data, and PropertyInfoPanel is a panel that exposes a FormName string to the designer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace PriveNex
{
	/// <summary>
	/// Twelve string fields, all starting as String.Empty; adding one means updating Clone,
	/// IsEmpty, the deserializing constructor and GetObjectData together.
	/// </summary>
	[Serializable]
	public class SketchInformation : ICloneable, System.Runtime.Serialization.ISerializable
	{
		#region ICloneable Members

		/// <summary>
		/// Field-by-field copy; strings are immutable, so sharing them with the original is enough
		/// to keep the two independent.
		/// </summary>
		public object Clone()
		{
			SketchInformation clone = new SketchInformation();
			clone.CaseNumber = CaseNumber;
			clone.FileNumber = FileNumber;
			clone.Address = Address;
			clone.City = City;
			clone.State = State;
			clone.Zip = Zip;
			clone.Borrower = Borrower;
			clone.County = County;
			clone.LenderOrClient = LenderOrClient;
			clone.LenderOrClientAddress = LenderOrClientAddress;
			clone.AppraiserName = AppraiserName;
			clone.AppraiserAddress = AppraiserAddress;

			return clone;
		}

		/// <summary>
		/// True only when every field equals String.Empty; a field holding null, such as one
		/// restored from a null entry, makes the result false.
		/// </summary>
		public bool IsEmpty()
		{
			return ( CaseNumber == String.Empty &&
					FileNumber == String.Empty &&
					Address == String.Empty &&
					City == String.Empty &&
					State == String.Empty &&
					Zip == String.Empty &&
					Borrower == String.Empty &&
					County == String.Empty &&
					LenderOrClient == String.Empty &&
					LenderOrClientAddress == String.Empty &&
					AppraiserName == String.Empty &&
					AppraiserAddress == String.Empty );

		}
		#endregion

		#region  Form Members

		public string		CaseNumber = String.Empty;
		public string		FileNumber = String.Empty;
		public string		Address = String.Empty;
		public string		City  = String.Empty;
		public string		State = String.Empty;
		public string		Zip = String.Empty;
		public string		Borrower = String.Empty;
		public string		County = String.Empty;
		public string		LenderOrClient = String.Empty;
		public string		LenderOrClientAddress = String.Empty;
		public string		AppraiserName = String.Empty ;
		public string		AppraiserAddress = String.Empty;
		#endregion
 
		#region Serialization

		/// <summary>
		/// Reads the same twelve keys GetObjectData writes; GetString throws SerializationException
		/// when a key is absent, so data written before a field existed cannot be read once that
		/// field is read here.
		/// </summary>
		public SketchInformation( System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context )
		{
			
			CaseNumber = info.GetString( "CaseNumber" );
			FileNumber = info.GetString( "FileNumber" );
			Address = info.GetString( "Address" );
			City = info.GetString( "City" );
			State = info.GetString( "State" );
			Zip = info.GetString( "Zip" );
			Borrower = info.GetString( "Borrower" );
			County = info.GetString( "County" );
			LenderOrClient = info.GetString( "LenderOrClient" );
			LenderOrClientAddress = info.GetString( "LenderOrClientAddress" );
			AppraiserName = info.GetString( "AppraiserName" );
			AppraiserAddress = info.GetString( "AppraiserAddress" );

		}
		/// <summary>
		/// Used by Clone and ordinary construction; every field stays at String.Empty.
		/// </summary>
		public SketchInformation()
		{
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context )
		{
			info.AddValue( "CaseNumber" , CaseNumber );
			info.AddValue( "FileNumber" , FileNumber );
			info.AddValue( "Address" , Address );
			info.AddValue( "City" , City );
			info.AddValue( "State" , State );
			info.AddValue( "Zip" , Zip );
			info.AddValue( "Borrower" , Borrower );
			info.AddValue( "County" , County );
			info.AddValue( "LenderOrClient" , LenderOrClient );
			info.AddValue( "LenderOrClientAddress" , LenderOrClientAddress );
			info.AddValue( "AppraiserName" , AppraiserName );
			info.AddValue( "AppraiserAddress" , AppraiserAddress );
		}
		#endregion
	}

	[Serializable]
	public class SketchInformationHistory : System.Runtime.Serialization.ISerializable
	{
		#region History Members

		/// <summary>
		/// Each list holds distinct strings kept in sorted order by AddItem.
		/// </summary>
		public ArrayList		City = new ArrayList();
		public ArrayList		State = new ArrayList();
		public ArrayList		Zip = new ArrayList();
		public ArrayList		Country = new ArrayList();
		public ArrayList		AppraiserName = new ArrayList();
		public ArrayList		AppraiserAddress = new ArrayList();
		#endregion

		#region Serialization

		public SketchInformationHistory( System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context )
		{
			City = (ArrayList) info.GetValue( "City" , typeof(ArrayList ) );
			State = (ArrayList) info.GetValue( "State" , typeof(ArrayList ) );
			Zip = (ArrayList) info.GetValue( "Zip" , typeof(ArrayList ) );
			Country = (ArrayList) info.GetValue( "Country"	 , typeof(ArrayList ) );
			AppraiserName = (ArrayList) info.GetValue( "AppraiserName"	 , typeof(ArrayList ) );
			AppraiserAddress = (ArrayList) info.GetValue( "AppraiserAddress" , typeof(ArrayList ) );
		}
		public SketchInformationHistory()
		{
		}

		/// <summary>
		/// Adds item only if no equal value is present, then sorts the whole list whether or not
		/// anything was added; for example {"a","c"} with "b" becomes {"a","b","c"}, and adding "c"
		/// again leaves it unchanged.
		/// </summary>
		internal void AddItem( string item , ArrayList list )
		{
			if ( list.IndexOf( item ) == -1 )
			{
				list.Add( item );
			}
			list.Sort();
		}

		/// <summary>
		/// Records six of the twelve fields; County values go into the Country list.
		/// </summary>
		internal void AddAllMembersFromInfo( SketchInformation info )
		{
			AddItem( info.City , City );
			AddItem( info.State , State );
			AddItem( info.Zip , Zip );
			AddItem( info.County , Country );
			AddItem( info.AppraiserName , AppraiserName );
			AddItem( info.AppraiserAddress , AppraiserAddress );

		}

		/// <summary>
		/// Key names must match those read by the deserializing constructor, including "Country"
		/// for the county list.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context )
		{
			info.AddValue( "City" , City );
			info.AddValue( "State" , State );
			info.AddValue( "Zip" , Zip );
			info.AddValue( "Country" , Country );
			info.AddValue( "AppraiserName" , AppraiserName );
			info.AddValue( "AppraiserAddress" , AppraiserAddress );
		}
		#endregion
	}

	/// <summary>
	/// Marked serializable, but both the constructor and GetObjectData are empty, so nothing is
	/// carried through serialization.
	/// </summary>
	[Serializable]
	public class PropertyInfo : System.Runtime.Serialization.ISerializable
	{ 
		public PropertyInfo()
		{
		}
		public PropertyInfo( System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context )
		{
		}


		public void GetObjectData( System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context )
		{
		}
	}

	public class PropertyInfoPanel : Panel, IPropertyInfoForm
	{
		private string m_FormName="";
		/// <summary>
		/// Browsable shows FormName in the property grid, and Visible serialization makes the
		/// designer write its value into generated code.
		/// </summary>
		[Browsable(true),DesignerSerializationVisibility( DesignerSerializationVisibility.Visible)]
		public string FormName
		{
			get{ return m_FormName;}
			set{m_FormName=value;}
		}
	}
}
