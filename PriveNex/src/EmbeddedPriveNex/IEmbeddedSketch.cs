/*
 * Defines the COM-visible surface of the embedded sketch control so a host can drive it. It covers
 * editing commands, file and template loading, image export, per-area measurements and a host
 * callback. Because the interface is dual, callers can bind through the vtable or by DispId. Each
 * member's number is therefore part of the contract and must stay stable once hosts rely on it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using PriveNex;

namespace EmbeddedPriveNex
{

    /// <summary>
    /// Interface to get access to functionality 
    /// of the embedded PriveNex control.
    /// 
    /// Note that newer versions of this interface 
    /// include a few new methods like CreateBlankSketch, License etc.
    /// 
    /// Also note:
    /// This interface uses dual DISPIDs. 
    /// </summary>
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [Guid("905816E8-8C73-42f0-A776-7117ACF633BD")]
    public interface IEmbeddedSketch
    {
        /// <summary>
        /// CreateBlankSketch appears twice, under DispIds 1 and 33, because COM dispatch has no
        /// overloading and each form needs its own identifier.
        /// </summary>
        [DispId(1)]
        void CreateBlankSketch();
        [DispId(2)]
        void Undo();
        [DispId(3)]
        void Redo();
        [DispId(4)]
        void Cut();
        [DispId(5)]
        void Copy();
        [DispId(6)]
        void Paste();
        [DispId(7)]
        void Delete();
        [DispId(8)]
        void Print();
        [DispId(9)]
        void PrintPreview();
        [DispId(10)]
        bool Open();
        [DispId(11)]
        void Help();
        /// <summary>
        /// The Download members take a URL and return nothing, so success or failure is not
        /// reported back through this interface.
        /// </summary>
        [DispId(12)]
        void DownloadSymbols(string url);
        [DispId(13)]
        void DownloadLabels(string url);
        [DispId(14)]
        void DownloadAreaTemplates(string url);
        [DispId(15)]
        String SketchData { get; set; }
        [DispId(18)]
        void ImportSymbols(string url);
        [DispId(19)]
        void ImportLabels(string url);
        [DispId(20)]
        void ImportAreas(string url);
        [DispId(21)]
        bool License(string name, string serial);
        [DispId(22)]
        void SimpleLayout();
        [DispId(23)]
        void ComplexLayout();
        [DispId(24)]
        Boolean AreaDefinitionsLoaded { get; }
        [DispId(25)]
        EmbeddedSketch.MenuLayouts MenuLayout { get; set; }
        [DispId(26)]
        Boolean LockAreaTypes { get; set; }
        [DispId(27)]
        Boolean ShowToolbarButton(string name);
        [DispId(28)]
        Boolean HideToolbarButton(string name);
        [DispId(29)]
        Boolean ShowSymbols { get; set; }
        [DispId(30)]
        Boolean ShowLabels { get; set; }
        /// <summary>
        /// Returns the rendered sketch as Base64 text at the requested width and height; DispId 47
        /// adds an integer print option.
        /// </summary>
        [DispId(31)]
        String Base64ImageData(int width, int height);
        [DispId(32)]
        Bitmap GetSketchAsBitMap();
        [DispId(33)]
        void CreateBlankSketch(string key, int sketchID);
        /// <summary>
        /// cb is typed Object, as is the argument of SetCallBackCommand at DispId 60, so any COM
        /// object can be supplied.
        /// </summary>
        [DispId(34)]
        Object cb { get; set; }
        [DispId(35)]
        String TestPriveNexPermissions();
        [DispId(36)]
        void LoadControl();
        /// <summary>
        /// The per-area getters below take an area index; GetAreaCount gives how many areas there
        /// are to query.
        /// </summary>
        [DispId(37)]
        Int32 GetAreaCount();
        [DispId(38)]
        float GetAreaSize(int area);
        [DispId(39)]
        string GetAreaName(int area);
        [DispId(40)]
        float GetAreaPerimeter(int area);
        [DispId(41)]
        float GetAreaWallCount(int area);
        [DispId(42)]
        Boolean GetIsLivingArea(int area);
        [DispId(43)]
        string GetAreaUOM(int area);
        [DispId(44)]
        string GetPerimeterUOM(int area);
        [DispId(45)]
        string GetAreaSizeAsString(int area);
        [DispId(46)]
        string GetAreaPerimeterAsString(int area);
        [DispId(47)]
        String Base64ImageDataWithOptions(int width, int height, int printOption);
        [DispId(48)]
        string GetPropertyForArea(int area, string propertyName, Boolean custom);
        [DispId(51)]
        IArea GetArea(int area);
        [DispId(52)]
        float GetAreaMultiplier(int area);
        [DispId(53)]
        Boolean ShowProperties { get; set; }
        [DispId(54)]
        void DownloadWallProperties(String url);
        [DispId(55)]
        void DownloadAreaProperties(String url);
        /// <summary>
        /// Area properties are read by position: GetAreaPropertyCount gives their number, and the
        /// name and value are fetched separately with the same index.
        /// </summary>
        [DispId(56)]
        string GetAreaPropertyName(int area, int propertyIndex);
        [DispId(57)]
        string GetAreaPropertyValue(int area, int propertyIndex);
        [DispId(58)]
        int GetAreaPropertyCount(int area);
        /// <summary>
        /// CallFunction is a generic entry point that takes a function name and three string
        /// parameters and returns an untyped object.
        /// </summary>
        [DispId(59)]
        Object CallFunction(string functionName, string param1, string param2, string param3);
        [DispId(60)]
        void SetCallBackCommand(Object cb);
        [DispId(61)]
        void TestCallBackCommand();
    }
}
