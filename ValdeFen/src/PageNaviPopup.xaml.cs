/*
 * Opens a saved document into the page navigator, taking one of two paths chosen by file
 * extension. An .iwb or .zip file is copied to a temporary location and unzipped, and its
 * content.xml is parsed. Each top-level element under the root is sent by its local name to a
 * DoIwb*Process helper, which turns it into ink strokes, filled polygons, text, images or embedded
 * video on one new page canvas; that page is then serialized and saved. Any other file is read as
 * a XAML WrapPanel whose children are PageHolder pages, which are wired for mouse input and shown
 * from the first page. The text helpers share the textProperty fields, so a text or textarea
 * element must come before the tspan elements that build on its position, colour and size. A
 * splash animation process is started first and killed on every exit path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Printing;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace ValdeFen
{
    public partial class PageNaviPopup : UserControl, INotifyPropertyChanged, IPageNaviPopup
    {
        /// <summary>
        /// Entry point for loading a document. The extension test is case-insensitive, so ".IWB"
        /// and ".Zip" take the archive path, and every other extension, including none, is read as
        /// XAML. Both successful paths end by requesting CAPTURE mode on the main window.
        /// Exceptions that are not caught below reach the caller after the outer finally has
        /// stopped the splash process.
        /// </summary>
        public void OpenDocuFile(string fileName)
        {
            // The FileInfo is used only for its Extension here; the path itself is passed on as
            // the string.
            var f = new System.IO.FileInfo(fileName);
            // The cast assumes the application's main window is a PowerInkWindow; any other window
            // type makes this line throw InvalidCastException before the splash starts.
            PowerInkWindow mw = (PowerInkWindow)Application.Current.MainWindow;

            WrapPanel content;
            // Holds the splash animation process. Every early return kills it and stores what the
            // kill call returns, and the outer finally kills it again only while the variable is
            // still non-null.
            System.Diagnostics.Process plprocess = null;
            try
            {
                // The splash starts before any file work, so everything after this point runs
                // inside the try whose finally stops it.
                plprocess = PowerInkWindow.playAniGif(plprocess);

                if( f.Extension.ToLower() == ".iwb" || f.Extension.ToLower() == ".zip" ){
                    // CurSli and canvas are captured by the action delegate below and later
                    // reassigned by the save loop, so they refer to the page being filled and then
                    // to the page being saved.
                    PageHolder CurSli = null;
                    PowerInkCanvas canvas = null;
                    #region iwb load and save
                    // The temporary copy lives under DataRootPath/tmp and is named by a
                    // millisecond tick count, so each open gets its own archive name even when the
                    // same document is opened twice.
                    string tmpdir1 = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp" + Utils.SEPA + CNativeWIN32.TickMillis() + ".zip";
                    try
                    {
                        // The archive is unpacked from this copy, never from fileName itself.
                        CNativeWIN32.FileCopy_makedir(fileName, tmpdir1);
                    }
                    catch (System.IO.IOException IOex)
                    {
                        if (plprocess != null)
                        {
                            plprocess = PowerInkWindow.gifPlay_Program_Kill(plprocess);
                        }
                        PowerInkWindow.bSplashNotNeed = true;
                        Utils.MessageBoxShow(IOex.Message + fileName);
                        return;
                    }
                    catch (Exception ex)
                    {
                        if (plprocess != null)
                        {
                            plprocess = PowerInkWindow.gifPlay_Program_Kill(plprocess);
                        }
                        throw ex;
                    }
                    // A fixed one-second pause on the calling thread separates the copy from the
                    // unzip.
                    System.Threading.Thread.Sleep(1000);

                    // The extraction folder name has one-second resolution, so two archives opened
                    // within the same second get the same folder name.
                    string iwbdirname = "iwb" + CNativeWIN32.getYYYYMMDD_HHmmss();
                    string iwbdirfull = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp" + Utils.SEPA + iwbdirname;
                    // UnZip takes the destination folder first and the archive path second.
                    CNativeWIN32.UnZip(iwbdirfull, tmpdir1);
                    string contentxml1 = iwbdirfull + Utils.SEPA + "content.xml";
                    // A second pause of delayzip milliseconds follows the extraction before
                    // content.xml is looked for.
                    System.Threading.Thread.Sleep(delayzip);

                    FileInfo contentxml1fo = new FileInfo(contentxml1);
                    // An archive without content.xml at the top of its extracted folder is
                    // rejected with a damaged-file message, and no page is created.
                    if(!contentxml1fo.Exists){
                        if (plprocess != null)
                        {
                            plprocess = PowerInkWindow.gifPlay_Program_Kill(plprocess);
                        }
                        Utils.MessageBoxShow("The file is damaged.: " + fileName);
                        return;
                    }
                    XDocument xmlDoc1 = null;
                    // The first parse reads content.xml as it is; only an XmlException triggers
                    // the sanitizing retry, and any other exception propagates.
                    try
                    {
                    xmlDoc1 = LoadXmlWithoutExternalEntities(contentxml1);
                    }
                    catch (System.Xml.XmlException)
                    {

                        // The retry reads the whole file, passes it through
                        // CNativeWIN32.sanitizeText, writes the result as content2.xml next to the
                        // original and parses that copy. A second XmlException is not caught here
                        // and leaves the method.
                        string contentxml1txt = System.IO.File.ReadAllText(contentxml1);
                        string contentxml2txt = CNativeWIN32.sanitizeText(contentxml1txt);
                        string contentxml2 =  iwbdirfull + Utils.SEPA + "content2.xml";
                        System.IO.File.WriteAllText(contentxml2, contentxml2txt);
                        xmlDoc1 = LoadXmlWithoutExternalEntities(contentxml2);
                    }

                    // Only direct children of the root element are visited, so nested elements,
                    // such as the contents of a g group, are never dispatched by the loop below.
                    // The query is deferred and is enumerated when the action runs.
                    var childList = from el in xmlDoc1.Root.Elements()
                                    select el;
                    // vname is reused by the loop to hold each element's local name; vvalue is
                    // only handed to AddPageCanvas.
                    string vname = null;
                    string vvalue = null;
                    content = new WrapPanel();
                    // The archive path clears PageDocuFile, while the XAML path sets it to the
                    // opened file name.
                    this.PageDocuFile = "";
                    int pageIdx = 0;

                    pageIdx = currentPage;
                    if (pageIdx < 0) pageIdx = 0;

                    System.Action action = null;
                    System.Action innerAction = null;
                    // Collects the pages created by the action so they can be saved afterwards;
                    // each call of the action adds exactly one page.
                    List<PageHolder> sliList = new List<PageHolder>();   
                    int pageCnt = 0;

                    // Builds one page. AddPageCanvas creates the PageHolder and its canvas, and
                    // then every root child is converted and drawn onto that canvas in document
                    // order. vname and vvalue are passed by reference and are still null at this
                    // point.
                    action = delegate {
                        CurSli = AddPageCanvas(ref vname, ref vvalue);
                        canvas = CurSli.canvas;
                        sliList.Add(CurSli);
                        // pageCnt is read by the save loop after the action returns, which is why
                        // it is updated inside the delegate.
                        pageCnt = sliList.Count;
                        // Names are matched case-sensitively against the local name, so namespace
                        // prefixes are ignored; elements with names not listed here are skipped
                        // without notice.
                        foreach (XElement childEl in childList)
                        {
                            vname = childEl.Name.LocalName;
                            if ("text" == vname)
                            {
                                #region iwb text read
                                // Each missing attribute becomes an empty string, which the
                                // helpers treat as "use the default". Any exception thrown while
                                // reading or drawing the element is swallowed, so one bad element
                                // is dropped without stopping the rest.
                                try
                                {
                                    var text_fill = childEl.Attribute("fill") == null ? "" : childEl.Attribute("fill").Value;
                                    var text_font_family = childEl.Attribute("font-family") == null ? "" : childEl.Attribute("font-family").Value;
                                    var text_font_size = childEl.Attribute("font-size") == null ? "" : childEl.Attribute("font-size").Value;
                                    var text_font_stretch = childEl.Attribute("font-stretch") == null ? "" : childEl.Attribute("font-stretch").Value;
                                    var text_font_style = childEl.Attribute("font-style") == null ? "" : childEl.Attribute("font-style").Value;
                                    var text_font_weight = childEl.Attribute("font-weight") == null ? "" : childEl.Attribute("font-weight").Value;
                                    var text_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var text_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;
                                    var text_x = childEl.Attribute("x") == null ? "" : childEl.Attribute("x").Value;
                                    var text_y = childEl.Attribute("y") == null ? "" : childEl.Attribute("y").Value;

                                    // Sets the shared textProperty position, size and colour that
                                    // later tspan elements inherit, and draws the element's own
                                    // text when it has no child elements.
                                    DoIwbTextProcess(ref CurSli, ref canvas
                                        , text_fill
                                        , text_font_family
                                        , text_font_size
                                        , text_font_stretch
                                        , text_font_style
                                        , text_font_weight
                                        , text_id
                                        , text_transform
                                        , text_x
                                        , text_y
                                        , childEl);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb text read
                            }
                            else if ("textarea" == vname)
                            {
                                #region iwb textarea read
                                // Same missing-attribute and swallow-on-failure pattern as the
                                // text branch; a textarea also resets the shared text state.
                                try
                                {
                                    var textarea_fill = childEl.Attribute("fill") == null ? "" : childEl.Attribute("fill").Value;
                                    var textarea_font_family = childEl.Attribute("font-family") == null ? "" : childEl.Attribute("font-family").Value;
                                    var textarea_font_size = childEl.Attribute("font-size") == null ? "" : childEl.Attribute("font-size").Value;
                                    var textarea_font_stretch = childEl.Attribute("font-stretch") == null ? "" : childEl.Attribute("font-stretch").Value;
                                    var textarea_font_style = childEl.Attribute("font-style") == null ? "" : childEl.Attribute("font-style").Value;
                                    var textarea_font_weight = childEl.Attribute("font-weight") == null ? "" : childEl.Attribute("font-weight").Value;
                                    var textarea_height = childEl.Attribute("height") == null ? "" : childEl.Attribute("height").Value;
                                    var textarea_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var textarea_text_align = childEl.Attribute("text-align") == null ? "" : childEl.Attribute("text-align").Value;
                                    var textarea_text_decoration = childEl.Attribute("text-decoration") == null ? "" : childEl.Attribute("text-decoration").Value;
                                    var textarea_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;
                                    var textarea_width = childEl.Attribute("width") == null ? "" : childEl.Attribute("width").Value;
                                    var textarea_x = childEl.Attribute("x") == null ? "" : childEl.Attribute("x").Value;
                                    var textarea_y = childEl.Attribute("y") == null ? "" : childEl.Attribute("y").Value;
                                    // The helper places the textarea from its translate only, so
                                    // the x and y strings do not move it.
                                    DoIwbTextareaProcess(ref CurSli, ref canvas
                                        , textarea_fill
                                        , textarea_font_family
                                        , textarea_font_size
                                        , textarea_font_stretch
                                        , textarea_font_style
                                        , textarea_font_weight
                                        , textarea_height
                                        , textarea_id
                                        , textarea_text_align
                                        , textarea_text_decoration
                                        , textarea_transform
                                        , textarea_width
                                        , textarea_x
                                        , textarea_y
                                        , childEl);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb textarea read
                            }
                            else if ("tspan" == vname)
                            {
                                #region iwb tspan read
                                // A tspan draws relative to the text state left by the most recent
                                // text or textarea element at root level.
                                try
                                {
                                    var tspan_fill = childEl.Attribute("fill") == null ? "" : childEl.Attribute("fill").Value;
                                    var tspan_font_family = childEl.Attribute("font-family") == null ? "" : childEl.Attribute("font-family").Value;
                                    var tspan_font_size = childEl.Attribute("font-size") == null ? "" : childEl.Attribute("font-size").Value;
                                    var tspan_font_stretch = childEl.Attribute("font-stretch") == null ? "" : childEl.Attribute("font-stretch").Value;
                                    var tspan_font_style = childEl.Attribute("font-style") == null ? "" : childEl.Attribute("font-style").Value;
                                    var tspan_font_weight = childEl.Attribute("font-weight") == null ? "" : childEl.Attribute("font-weight").Value;
                                    var tspan_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var tspan_text_align = childEl.Attribute("text-align") == null ? "" : childEl.Attribute("text-align").Value;
                                    var tspan_text_decoration = childEl.Attribute("text-decoration") == null ? "" : childEl.Attribute("text-decoration").Value;
                                    var tspan_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;
                                    var tspan_x = childEl.Attribute("x") == null ? "" : childEl.Attribute("x").Value;
                                    var tspan_y = childEl.Attribute("y") == null ? "" : childEl.Attribute("y").Value;

                                    // The element itself comes before the x and y strings here,
                                    // matching the helper's parameter order.
                                    DoIwbTspanProcess(ref CurSli, ref canvas
                                    , tspan_fill
                                    , tspan_font_family
                                    , tspan_font_size
                                    , tspan_font_stretch
                                    , tspan_font_style
                                    , tspan_font_weight
                                    , tspan_id
                                    , tspan_text_align
                                    , tspan_text_decoration
                                    , tspan_transform
                                    , childEl
                                    , tspan_x
                                    , tspan_y);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb tspan read
                            }
                            else if ("video" == vname)
                            {
                                #region iwb video read
                                try
                                {
                                    var video_height = childEl.Attribute("height") == null ? "" : childEl.Attribute("height").Value;
                                    var video_href = childEl.Attribute("href") == null ? "" : childEl.Attribute("href").Value;
                                    var video_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var video_requiredExtension = childEl.Attribute("requiredExtension") == null ? "" : childEl.Attribute("requiredExtension").Value;
                                    var video_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;
                                    var video_width = childEl.Attribute("width") == null ? "" : childEl.Attribute("width").Value;
                                    var video_x = childEl.Attribute("x") == null ? "" : childEl.Attribute("x").Value;
                                    var video_y = childEl.Attribute("y") == null ? "" : childEl.Attribute("y").Value;

                                    // The extraction folder is passed to the canvas along with the
                                    // raw href.
                                    var str_doc_root = iwbdirfull;
                                    DoIwbVidesProcess(ref CurSli, ref canvas
                                    , video_height
                                    , video_href
                                    , video_id
                                    , video_requiredExtension
                                    , video_transform
                                    , video_width
                                    , video_x
                                    , video_y, str_doc_root );
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb video read
                            }
                            else if ("rect" == vname)
                            {
                                #region iwb rect read
                                // A rect either sets the page background or adds an outline stroke
                                // with an optional fill; a rect with no id is ignored by the
                                // helper.
                                try
                                {
                                    var rect_fill = childEl.Attribute("fill") == null ? "" : childEl.Attribute("fill").Value;
                                    var rect_fill_opacity = childEl.Attribute("fill-opacity") == null ? "" : childEl.Attribute("fill-opacity").Value;
                                    var rect_height = childEl.Attribute("height") == null ? "" : childEl.Attribute("height").Value;
                                    var rect_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var rect_stroke = childEl.Attribute("stroke") == null ? "" : childEl.Attribute("stroke").Value;
                                    var rect_stroke_dasharray = childEl.Attribute("stroke-dasharray") == null ? "" : childEl.Attribute("stroke-dasharray").Value;
                                    var rect_stroke_linecap = childEl.Attribute("stroke-linecap") == null ? "" : childEl.Attribute("stroke-linecap").Value;
                                    var rect_stroke_linejoin = childEl.Attribute("stroke-linejoin") == null ? "" : childEl.Attribute("stroke-linejoin").Value;
                                    var rect_stroke_opacity = childEl.Attribute("stroke-opacity") == null ? "" : childEl.Attribute("stroke-opacity").Value;
                                    var rect_stroke_width = childEl.Attribute("stroke-width") == null ? "" : childEl.Attribute("stroke-width").Value;
                                    var rect_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;
                                    var rect_width = childEl.Attribute("width") == null ? "" : childEl.Attribute("width").Value;
                                    var rect_x = childEl.Attribute("x") == null ? "" : childEl.Attribute("x").Value;
                                    var rect_y = childEl.Attribute("y") == null ? "" : childEl.Attribute("y").Value;

                                    DoIwbRectProcess(ref CurSli, ref canvas
                                    , rect_fill
                                    , rect_fill_opacity
                                    , rect_height
                                    , rect_id
                                    , rect_stroke
                                    , rect_stroke_dasharray
                                    , rect_stroke_linecap
                                    , rect_stroke_linejoin
                                    , rect_stroke_opacity
                                    , rect_stroke_width
                                    , rect_transform
                                    , rect_width
                                    , rect_x
                                    , rect_y);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb rect read
                            }
                            else if ("polygon" == vname)
                            {
                                #region iwb polygon read
                                try
                                {
                                    var polygon_fill = childEl.Attribute("fill") == null ? "" : childEl.Attribute("fill").Value;
                                    var polygon_fill_opacity = childEl.Attribute("fill-opacity") == null ? "" : childEl.Attribute("fill-opacity").Value;
                                    var polygon_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var polygon_point_s = childEl.Attribute("points") == null ? "" : childEl.Attribute("points").Value;
                                    var polygon_stroke = childEl.Attribute("stroke") == null ? "" : childEl.Attribute("stroke").Value;
                                    var polygon_stroke_dasharray = childEl.Attribute("stroke-dasharray") == null ? "" : childEl.Attribute("stroke-dasharray").Value;
                                    var polygon_stroke_linecap = childEl.Attribute("stroke-linecap") == null ? "" : childEl.Attribute("stroke-linecap").Value;
                                    var polygon_stroke_linejoin = childEl.Attribute("stroke-linejoin") == null ? "" : childEl.Attribute("stroke-linejoin").Value;
                                    var polygon_stroke_opacity = childEl.Attribute("stroke-opacity") == null ? "" : childEl.Attribute("stroke-opacity").Value;
                                    var polygon_stroke_width = childEl.Attribute("stroke-width") == null ? "" : childEl.Attribute("stroke-width").Value;
                                    var polygon_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;

                                    // Points are split on single spaces into "x,y" tokens. Doubled
                                    // spaces produce empty tokens, which stringArr2PointCollection
                                    // skips; for example "0,0  10,0" gives ["0,0", "", "10,0"].
                                    string[] polygon_points = polygon_point_s.Split(new char[] { ' ' });

                                    DoIwbPolygonProcess(ref CurSli, ref canvas
                                    , polygon_fill
                                    , polygon_fill_opacity
                                    , polygon_id
                                    , polygon_points
                                    , polygon_stroke
                                    , polygon_stroke_dasharray
                                    , polygon_stroke_linecap
                                    , polygon_stroke_linejoin
                                    , polygon_stroke_opacity
                                    , polygon_stroke_width
                                    , polygon_transform);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb polygon read
                            }
                            else if ("line" == vname)
                            {
                                #region iwb line read
                                // The line id picks the stroke class; a missing id becomes "",
                                // which falls through to a plain Stroke.
                                try
                                {
                                    var line_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var line_stroke = childEl.Attribute("stroke") == null ? "" : childEl.Attribute("stroke").Value;
                                    var line_stroke_dasharray = childEl.Attribute("stroke-dasharray") == null ? "" : childEl.Attribute("stroke-dasharray").Value;
                                    var line_stroke_linecap = childEl.Attribute("stroke-linecap") == null ? "" : childEl.Attribute("stroke-linecap").Value;
                                    var line_stroke_opacity = childEl.Attribute("stroke-opacity") == null ? "" : childEl.Attribute("stroke-opacity").Value;
                                    var line_stroke_width = childEl.Attribute("stroke-width") == null ? "" : childEl.Attribute("stroke-width").Value;
                                    var line_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;
                                    var line_x1 = childEl.Attribute("x1") == null ? "" : childEl.Attribute("x1").Value;
                                    var line_x2 = childEl.Attribute("x2") == null ? "" : childEl.Attribute("x2").Value;
                                    var line_y1 = childEl.Attribute("y1") == null ? "" : childEl.Attribute("y1").Value;
                                    var line_y2 = childEl.Attribute("y2") == null ? "" : childEl.Attribute("y2").Value;

                                    DoIwbLineProcess(ref CurSli, ref canvas
                                    , line_id
                                    , line_stroke
                                    , line_stroke_dasharray
                                    , line_stroke_linecap
                                    , line_stroke_opacity
                                    , line_stroke_width
                                    , line_transform
                                    , line_x1
                                    , line_x2
                                    , line_y1
                                    , line_y2);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb line read
                            }
                            else if ("image" == vname)
                            {
                                #region iwb image read
                                // An image whose id contains "_BG_" is sized as a page-covering
                                // background by the helper.
                                try
                                {
                                    var image_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var image_fill_opacity = childEl.Attribute("fill-opacity") == null ? "" : childEl.Attribute("fill-opacity").Value;
                                    var image_height = childEl.Attribute("height") == null ? "" : childEl.Attribute("height").Value;
                                    var image_href = childEl.Attribute("href") == null ? "" : childEl.Attribute("href").Value;
                                    var image_requiredExtension = childEl.Attribute("requiredExtension") == null ? "" : childEl.Attribute("requiredExtension").Value;
                                    var image_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;
                                    var image_width = childEl.Attribute("width") == null ? "" : childEl.Attribute("width").Value;
                                    var image_x = childEl.Attribute("x") == null ? "" : childEl.Attribute("x").Value;
                                    var image_y = childEl.Attribute("y") == null ? "" : childEl.Attribute("y").Value;

                                    DoIwbImageProcess(ref CurSli, ref canvas
                                    , image_id
                                    , image_fill_opacity
                                    , image_height
                                    , image_href
                                    , image_requiredExtension
                                    , image_transform
                                    , image_width
                                    , image_x
                                    , image_y);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb image read
                            }
                            else if ("g" == vname)
                            {
                                #region iwb g read
                                // A group draws nothing itself; its style attributes are only
                                // stored in the gg_ fields, and each new g replaces the values
                                // left by the previous one.
                                try
                                {
                                    var g_fill = childEl.Attribute("fill") == null ? "" : childEl.Attribute("fill").Value;
                                    var g_fill_opacity = childEl.Attribute("fill-opacity") == null ? "" : childEl.Attribute("fill-opacity").Value;
                                    var g_stroke = childEl.Attribute("stroke") == null ? "" : childEl.Attribute("stroke").Value;
                                    var g_stroke_dasharray = childEl.Attribute("stroke-dasharray") == null ? "" : childEl.Attribute("stroke-dasharray").Value;
                                    var g_stroke_linecap = childEl.Attribute("stroke-linecap") == null ? "" : childEl.Attribute("stroke-linecap").Value;
                                    var g_stroke_linejoin = childEl.Attribute("stroke-linejoin") == null ? "" : childEl.Attribute("stroke-linejoin").Value;
                                    var g_stroke_opacity = childEl.Attribute("stroke-opacity") == null ? "" : childEl.Attribute("stroke-opacity").Value;
                                    var g_stroke_width = childEl.Attribute("stroke-width") == null ? "" : childEl.Attribute("stroke-width").Value;
                                    var g_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;
                                    DoIwbGProcess(ref CurSli, ref canvas
                                    , g_fill
                                    , g_fill_opacity
                                    , g_stroke
                                    , g_stroke_dasharray
                                    , g_stroke_linecap
                                    , g_stroke_linejoin
                                    , g_stroke_opacity
                                    , g_stroke_width
                                    , g_transform);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb g read
                            }
                            else if ("ellipse" == vname)
                            {
                                #region iwb ellipse read
                                // An ellipse becomes a shape stroke built from its bounding box,
                                // plus an optional fill polygon.
                                try
                                {
                                    var ellipse_cx = childEl.Attribute("cx") == null ? "" : childEl.Attribute("cx").Value;
                                    var ellipse_cy = childEl.Attribute("cy") == null ? "" : childEl.Attribute("cy").Value;
                                    var ellipse_fill = childEl.Attribute("fill") == null ? "" : childEl.Attribute("fill").Value;
                                    var ellipse_fill_opacity = childEl.Attribute("fill-opacity") == null ? "" : childEl.Attribute("fill-opacity").Value;
                                    var ellipse_id = childEl.Attribute("id") == null ? "" : childEl.Attribute("id").Value;
                                    var ellipse_rx = childEl.Attribute("rx") == null ? "" : childEl.Attribute("rx").Value;
                                    var ellipse_ry = childEl.Attribute("ry") == null ? "" : childEl.Attribute("ry").Value;
                                    var ellipse_stroke = childEl.Attribute("stroke") == null ? "" : childEl.Attribute("stroke").Value;
                                    var ellipse_stroke_dasharray = childEl.Attribute("stroke-dasharray") == null ? "" : childEl.Attribute("stroke-dasharray").Value;
                                    var ellipse_stroke_linecap = childEl.Attribute("stroke-linecap") == null ? "" : childEl.Attribute("stroke-linecap").Value;
                                    var ellipse_stroke_opacity = childEl.Attribute("stroke-opacity") == null ? "" : childEl.Attribute("stroke-opacity").Value;
                                    var ellipse_stroke_width = childEl.Attribute("stroke-width") == null ? "" : childEl.Attribute("stroke-width").Value;
                                    var ellipse_transform = childEl.Attribute("transform") == null ? "" : childEl.Attribute("transform").Value;

                                    DoIwbEllipseProcess(ref CurSli, ref canvas
                                    , ellipse_cx
                                    , ellipse_cy
                                    , ellipse_fill
                                    , ellipse_fill_opacity
                                    , ellipse_id
                                    , ellipse_rx
                                    , ellipse_ry
                                    , ellipse_stroke
                                    , ellipse_stroke_dasharray
                                    , ellipse_stroke_linecap
                                    , ellipse_stroke_opacity
                                    , ellipse_stroke_width
                                    , ellipse_transform);
                                }
                                catch (Exception)
                                {
                                }
                                #endregion iwb ellipse read
                            }
                        }
                    };

                    // The delegate runs once, synchronously, creating and filling a single page,
                    // so pageCnt is 1 afterwards.
                    action();
                    // The freshly built page is flagged as modified, and XamlWriter serializes its
                    // canvas into CurSli.XamlCanvas, capturing the converted shapes as XAML.
                    canvas.IsModified = true;
                    CurSli.XamlCanvas = System.Windows.Markup.XamlWriter.Save(canvas);

                    // Walks the created pages from last to first, making each the selected page,
                    // initializing its canvas in the main window and saving it. With the single
                    // page built above, the loop runs once with pageScan 0 and the clearing step
                    // is skipped. With more pages, it would clear the previously saved canvas's
                    // children and strokes before moving on.
                    for (int pageScan = pageCnt - 1; 0 <= pageScan; pageScan--)
                    {
                        m_selectedPageHolder = sliList[pageScan];
                        CurSli = m_selectedPageHolder;
                        if (pageScan != (pageCnt - 1) && canvas != null)
                        {
                            // The casts rely on PowerInkCanvas deriving from InkCanvas, which is
                            // also how Strokes is reached in the helpers.
                            smartClear(((InkCanvas)canvas).Children);
                            smartClear(((InkCanvas)canvas).Strokes);
                        }
                        // canvas is switched to the page's own canvas only after the previous one
                        // has been cleared.
                        canvas = m_selectedPageHolder.canvas;
                        canvas.InvalidateVisual();
                        // Windows Forms DoEvents pumps the thread's message queue between steps,
                        // letting queued invalidation and layout work run before CanvasInitialize
                        // and SaveCanvas use the canvas.
                        System.Windows.Forms.Application.DoEvents();
                        CurSli.InvalidateVisual();
                        System.Windows.Forms.Application.DoEvents();
                        // The main window sets up the canvas for this page before it is flagged
                        // and saved.
                        PowerInkWindow.Instance.CanvasInitialize(canvas, CurSli);
                        System.Windows.Forms.Application.DoEvents();
                        canvas.IsModified = true;
                        System.Windows.Forms.Application.DoEvents();
                        SaveCanvas(CurSli, canvas);
                        // A full garbage collection is forced after each page save.
                        GC.Collect();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    // The temporary page list is emptied and released once every page has been
                    // saved.
                    smartClear(sliList); sliList = null;
                    // The panel that now holds the pages is read back from the scroll viewer,
                    // replacing the empty WrapPanel created before parsing.
                    content = (WrapPanel)this.scrollview.Content;
                    // Lets bindings on PageCount refresh now that pages were added.
                    NotifyPropertyChanged("PageCount");
                    #endregion iwb load and save

                    // Requests CAPTURE mode. When the current mode is MyScreenIRSensor,
                    // bSkipCapture is raised first, and the goto-mode command then runs with a
                    // null sender and null arguments.
                    mw.ToBeWindowMode = PenTouchCommon.MYBOARD_MODE.CAPTURE;
                    if (mw.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.MyScreenIRSensor)
                    {
                        mw.bSkipCapture = true;
                    }
                    mw.cmdbGotoMode_Executed(null, null);
                } else {
                #region sli Doc file read
                    #region Last Save Question Process
                // If the current document path contains "\tmp.bdf", the user is asked whether to
                // save it to a new file before it is replaced. The splash is stopped before the
                // prompt is shown.
                if (!string.IsNullOrEmpty(mCurFileDoc) && mCurFileDoc.IndexOf("\\tmp.bdf") > -1)
                {
                    string title = (string)Localization.LocalizationManager.LocalizationProvider.GetValue("LastSaveQuestionBDF");
                    if (plprocess != null)
                    {
                        plprocess = PowerInkWindow.gifPlay_Program_Kill(plprocess);
                    }
                    if (Utils.MessageBoxShowYN(title) == MessageBoxResult.Yes)
                    {
                        // bDoNotNotiBDFfirst is raised only for the duration of SaveToNewFile and
                        // lowered again after it returns.
                        PowerInkWindow.Instance.bDoNotNotiBDFfirst = true;
                        SaveToNewFile();
                        PowerInkWindow.Instance.bDoNotNotiBDFfirst = false;
                    }
                }
                    #endregion

                    // Clears the main window's current page before loading; it stays null if the
                    // load fails below.
                    mw.CurSli = null;
                    StreamReader sliFile = null;

                    try
                    {
                        // The file must be XAML whose root is a WrapPanel. Another root type fails
                        // the cast and lands in the general catch, and malformed XAML lands in the
                        // XamlParseException catch.
                        sliFile = new StreamReader(fileName);
                        content = (WrapPanel)XamlReader.Load(XmlReader.Create(sliFile));
                    }
                    catch (System.IO.FileNotFoundException ex)
                    {
                        if (plprocess != null)
                        {
                            plprocess = PowerInkWindow.gifPlay_Program_Kill(plprocess);
                        }
                        Utils.MessageBoxShow(fileName + "\r\n" + ex.Message);
                        return;
                    }
                    catch(System.Windows.Markup.XamlParseException ex)
                    {
                        if (plprocess != null)
                        {
                            plprocess = PowerInkWindow.gifPlay_Program_Kill(plprocess);
                        }
                        Utils.MessageBoxShow(fileName + "\r\n" + ex.Message);
                        return;
                    }
                    catch (Exception ex)
                    {
                        if (plprocess != null)
                        {
                            plprocess = PowerInkWindow.gifPlay_Program_Kill(plprocess);
                        }
                        Utils.MessageBoxShow(fileName + "\r\n" + ex.Message);
                        return;
                    }
                    finally
                    {
                        // Runs on every exit from the try, including the returns inside the
                        // catches, so the reader is closed whether or not loading succeeded.
                        if (sliFile != null) sliFile.Close();
                    }
                    // The loaded panel replaces the navigator's page panel only after loading
                    // succeeded.
                    scrollview.Content = content;

                    // Every child is cast to PageHolder. A child of another type throws
                    // InvalidCastException here, outside the try above, and leaves the method with
                    // the new panel already displayed.
                    foreach (PageHolder child in content.Children)
                    {
                        // Each page gets the navigator's press and release handlers and starts
                        // unselected, whatever selection state was saved in the file.
                        child.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(sli_MouseLeftButtonDown);
                        child.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(sli_MouseLeftButtonUp);
                        child.IsSelected = false;
                    }
                    NotifyPropertyChanged("PageCount");

                    // An empty panel selects nothing and leaves currentPage unchanged. Otherwise
                    // the first page is shown and currentPage becomes 1, so the counter is
                    // one-based here.
                    if (content.Children.Count > 0)
                    {
                        pageChangedHandlers((PageHolder)content.Children[0]);
                        currentPage = 1;
                    }
                    // Records the opened path only after the pages are in place.
                    this.PageDocuFile = fileName;

                    mw.ToBeWindowMode = PenTouchCommon.MYBOARD_MODE.CAPTURE;
                    if (mw.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.MyScreenIRSensor)
                    {
                        mw.bSkipCapture = true;
                    }
                    mw.cmdbGotoMode_Executed(null, null);
                    // When Data.bAuth is set, a 500 ms DispatcherTimer is started with timer_Tick
                    // as its handler. This method keeps no reference to the timer, so only its
                    // handler can stop it.
                    if (Data.bAuth)
                    {
                        DispatcherTimer timer = new DispatcherTimer();
                        timer.Interval = TimeSpan.FromMilliseconds(500d);
                        timer.Tick += new EventHandler(timer_Tick);
                        timer.Start();
                    }
#endregion sli Doc file read
                }
            }
            finally
            {
                // Runs on success and on any exception. After an early return, it repeats the kill
                // only if the earlier kill call returned a non-null process.
                if (plprocess != null)
                {
                    plprocess = PowerInkWindow.gifPlay_Program_Kill(plprocess);
                }
            }
        }

        /// <summary>
        /// Parses an XML file into an XDocument while allowing inline DTDs. DTD declarations are
        /// processed, but because XmlResolver is null, no external DTD or entity is fetched. Entity
        /// expansion is limited to 10,000,000 characters, and beyond that XmlReader throws
        /// XmlException. The using block closes the reader once the document is loaded.
        /// </summary>
        private XDocument LoadXmlWithoutExternalEntities(string path)
        {
            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.DtdProcessing = DtdProcessing.Parse;
            xmlSettings.XmlResolver = null;
            xmlSettings.MaxCharactersFromEntities = 10000000;
            using (XmlReader xmlReader = XmlReader.Create(path, xmlSettings))
            {
                // LoadOptions.None drops insignificant whitespace, so whitespace-only text between
                // elements is not part of the values read later.
                return XDocument.Load(xmlReader, LoadOptions.None);
            }
        }

        #region iwb processing
        /// <summary>
        /// Handles a tspan. textwidth and textheight are not sizes: they hold the tspan's x and y
        /// plus its translate. A tspan with plain text is drawn at the shared textPropertyX/Y,
        /// using its own fill and font size or the inherited ones when those are empty, and the
        /// offsets go to PenToText2 as its last two arguments. A tspan with child elements draws
        /// nothing and instead shifts the shared position; for example, textPropertyX 15 with
        /// x="20" becomes 35.
        /// </summary>
        private void DoIwbTspanProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string tspan_fill
        , string tspan_font_family
        , string tspan_font_size
        , string tspan_font_stretch
        , string tspan_font_style
        , string tspan_font_weight
        , string tspan_id
        , string tspan_text_align
        , string tspan_text_decoration
        , string tspan_transform
        , XElement xele
        , string tspan_x
        , string tspan_y)
        {
            var transformTxtRect1 = getTransform(tspan_transform);
            double textwidth = CNativeWIN32.ToDouble(tspan_x, 0) + transformTxtRect1.X;
            double textheight = CNativeWIN32.ToDouble(tspan_y, 0) + transformTxtRect1.Y;

            // Value joins all descendant text, so drawing is limited to elements with no child
            // elements and non-empty text.
            int childrenCount = xele.Elements().Count();
            if (childrenCount == 0 && !string.IsNullOrEmpty(xele.Value))
            {
                //user text not empty
                System.Windows.Rect txtrect1 = new Rect(this.textPropertyX, this.textPropertyY, 0, 0);
                System.Windows.Media.Color txtcol1;
                if (string.IsNullOrEmpty(tspan_fill))
                {
                    txtcol1 = this.textPropertyFontColor;
                }
                else
                {
                    // The fill colour is parsed at full opacity, "1".
                    txtcol1 = CNativeWIN32.getRgb2Color(tspan_fill, "1");
                }
                double txtfontsize1;
                if (string.IsNullOrEmpty(tspan_font_size))
                {
                    txtfontsize1 = this.textPropertyFontSize;
                }
                else
                {
                    txtfontsize1 = CNativeWIN32.getPixelDouble(tspan_font_size);
                }
                // The angle comes from the tspan's own transform, not from the text element it
                // follows.
                double angle1 = getRotateAngle(tspan_transform);

                canvas.PenToText2(xele.Value, txtfontsize1, tspan_font_family, txtrect1, txtcol1, "", tspan_font_style
                       , tspan_font_weight, "", angle1, this.textPropertyX, this.textPropertyY
                       , textwidth, textheight);

            }
            else
            {
                this.textPropertyX += textwidth;
                this.textPropertyY += textheight;
            }
        }
        /// <summary>
        /// Forwards a video element's raw attribute strings, including the unparsed transform and
        /// the extraction folder, to the canvas's AddWebBrowserWithFlash, which does the sizing and
        /// placement.
        /// </summary>
        private void DoIwbVidesProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string video_height
        , string video_href
        , string video_id
        , string video_requiredExtension
        , string video_transform
        , string video_width
        , string video_x
        , string video_y
        , string str_doc_root)
        {
            var transform_video = getTransform(video_transform);
            canvas.AddWebBrowserWithFlash(video_height
                               , video_href
                               , video_id
                               , video_requiredExtension
                               , video_transform
                               , video_width
                               , video_x
                               , video_y, str_doc_root);
        }
        private void DoIwbTextareaProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string textarea_fill
        , string textarea_font_family
        , string textarea_font_size
        , string textarea_font_stretch
        , string textarea_font_style
        , string textarea_font_weight
        , string textarea_height
        , string textarea_id
        , string textarea_text_align
        , string textarea_text_decoration
        , string textarea_transform
        , string textarea_width
        , string textarea_x
        , string textarea_y
        , XElement xele)
        {
            var transformTxtRect2 = getTransform(textarea_transform);
            this.textPropertyX = transformTxtRect2.X;
            this.textPropertyY = transformTxtRect2.Y;
            this.textPropertyFontSize = CNativeWIN32.getPixelDouble(textarea_font_size);
            if (string.IsNullOrEmpty(textarea_fill))
            {
                this.textPropertyFontColor = System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
            }
            else
            {
                this.textPropertyFontColor = CNativeWIN32.getRgb2Color(textarea_fill, "1");
            }

            int childrenCount = xele.Elements().Count();
            if (childrenCount == 0 && !string.IsNullOrEmpty(xele.Value))
            {
                //user text not empty
                System.Windows.Rect txtrect2 = new Rect(this.textPropertyX, this.textPropertyY, 0, 0);
                System.Windows.Media.Color txtcol2 = this.textPropertyFontColor;

                double angle2 = getRotateAngle(textarea_transform);
                canvas.PenToText2(xele.Value, CNativeWIN32.ToDouble(textarea_font_size, 10), textarea_font_family, txtrect2, txtcol2, "", textarea_font_style
                       , textarea_font_weight, "", angle2, this.textPropertyX, this.textPropertyY
                       , 0d, 0d);
            }
        }
        /// <summary>
        /// Handles a text element. The shared position becomes x plus translate X and y plus
        /// translate Y; for example, x="10" with translate(5,0) gives textPropertyX 15. Font size
        /// comes from getPixelDouble and colour from fill or opaque black, and later tspans inherit
        /// these. Plain text inside the element is drawn at that position with zero offsets.
        /// </summary>
        private void DoIwbTextProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string text_fill
        , string text_font_family
        , string text_font_size
        , string text_font_stretch
        , string text_font_style
        , string text_font_weight
        , string text_id
        , string text_transform
        , string text_x
        , string text_y
        , XElement xele)
        {
            var transformTxtRect = getTransform(text_transform);
            textPropertyX = CNativeWIN32.ToDouble(text_x, 0) + transformTxtRect.X;
            textPropertyY = CNativeWIN32.ToDouble(text_y, 0) + transformTxtRect.Y;

            textPropertyFontSize = CNativeWIN32.getPixelDouble(text_font_size);
            if (string.IsNullOrEmpty(text_fill))
            {
                textPropertyFontColor = System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
            }
            else
            {
                textPropertyFontColor = CNativeWIN32.getRgb2Color(text_fill, "1");
            }
            int childrenCount = xele.Elements().Count();
            if (childrenCount == 0 && !string.IsNullOrEmpty(xele.Value))
            {
                //user text not empty
                System.Windows.Rect txtrect = new Rect(textPropertyX, textPropertyY, 0, 0);
                System.Windows.Media.Color txtcol = textPropertyFontColor;
                double angle = getRotateAngle(text_transform);
                canvas.PenToText2(xele.Value, textPropertyFontSize, text_font_family, txtrect, txtcol, "", text_font_style
                       , text_font_weight, "", angle, textPropertyX, textPropertyY
                       , 0d, 0d);
            }
        }
        /// <summary>
        /// Converts a rect. An id containing "_BG_" only sets the canvas background, which is white
        /// when fill is empty. Other rects become a closed five-point stroke through the corners
        /// and, when fill is set, a filled polygon over the same corners. Example: x=10, y=20,
        /// width=30, height=40 with translate(5,5) gives corners (15,25), (45,25), (45,65) and
        /// (15,65).
        /// </summary>
        private void DoIwbRectProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string rect_fill
        , string rect_fill_opacity
        , string rect_height
        , string rect_id
        , string rect_stroke
        , string rect_stroke_dasharray
        , string rect_stroke_linecap
        , string rect_stroke_linejoin
        , string rect_stroke_opacity
        , string rect_stroke_width
        , string rect_transform
        , string rect_width
        , string rect_x
        , string rect_y)
        {
            if (!string.IsNullOrEmpty(rect_id))
            {
                if (rect_id.IndexOf("_BG_") > -1)
                {
                    //IWBDOC DrawCanvas13_BG_1 is background color
                    if (string.IsNullOrEmpty(rect_fill)) rect_fill = "#ffffff";
                    var cust1 = rgb2Color(rect_fill, "1");
                    ((InkCanvas)canvas).Background = new SolidColorBrush(cust1);
                }
                else
                {
                    var transformRect1 = getTransform(rect_transform);
                    double angle1 = getRotateAngle(rect_transform);
                    StylusPointCollection stylPointCol1 = new StylusPointCollection();
                    double rect_x_val = CNativeWIN32.ToDouble(rect_x, 0) + transformRect1.X;
                    double rect_y_val = CNativeWIN32.ToDouble(rect_y, 0) + transformRect1.Y;
                    // rect_width_val and rect_height_val hold the right and bottom edges, not the
                    // size; missing width or height counts as 10.
                    double rect_width_val = CNativeWIN32.ToDouble(rect_width, 10d) + rect_x_val;
                    double rect_height_val = CNativeWIN32.ToDouble(rect_height, 10d) + rect_y_val;
                    stylPointCol1.Add(new StylusPoint(rect_x_val, rect_y_val));
                    stylPointCol1.Add(new StylusPoint(rect_width_val, rect_y_val));
                    stylPointCol1.Add(new StylusPoint(rect_width_val, rect_height_val));
                    stylPointCol1.Add(new StylusPoint(rect_x_val, rect_height_val));
                    // Repeating the first corner closes the outline.
                    stylPointCol1.Add(new StylusPoint(rect_x_val, rect_y_val));
                    System.Windows.Ink.Stroke strk1 = new System.Windows.Ink.Stroke(stylPointCol1);
                    //make shape size same as pen file pen size
                    strk1.DrawingAttributes.Height = iwbToWidth(rect_stroke_width, 1d); //canvas또는 viewmode에 따라서 그리는 길이가 다 달라지는 문제 때문에 *3 이걸로는 못구함.
                    strk1.DrawingAttributes.Width = strk1.DrawingAttributes.Height;
                    System.Windows.Media.Color strk_col1 = rgb2Color(rect_stroke, rect_stroke_opacity);
                    strk1.DrawingAttributes.Color = strk_col1;
                    ((InkCanvas)canvas).Strokes.Add(strk1);
                    // The rotate angle reaches only the fill polygon; the outline stroke is built
                    // from unrotated corners.
                    if( !string.IsNullOrEmpty(rect_fill)){
                        System.Windows.Media.Color strk_col_shape1 = rgb2Color(rect_fill, rect_fill_opacity);
                        PointCollection pcll = new System.Windows.Media.PointCollection();
                        pcll.Add(new System.Windows.Point(rect_x_val, rect_y_val));
                        pcll.Add(new System.Windows.Point(rect_width_val, rect_y_val));
                        pcll.Add(new System.Windows.Point(rect_width_val, rect_height_val));
                        pcll.Add(new System.Windows.Point(rect_x_val, rect_height_val));
                        pcll.Add(new System.Windows.Point(rect_x_val, rect_y_val));
                        canvas.AddPolygon(pcll, strk_col_shape1, CNativeWIN32.ToDouble(rect_fill_opacity, 1d), angle1);
                    }
                }
            }
        }
        /// <summary>
        /// Converts a polygon. It adds a stroke when stroke-width is present and iwbToWidth gives a
        /// positive value, and a filled shape when fill is neither empty nor "none", so both, one
        /// or neither may be added. The stroke class is picked from markers in the id, first match
        /// winning, in the order NormalPen, Pressure, HighlightPen, then plain Stroke.
        /// </summary>
        private void DoIwbPolygonProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string polygon_fill
        , string polygon_fill_opacity
        , string polygon_id
        , string[] polygon_points
        , string polygon_stroke
        , string polygon_stroke_dasharray
        , string polygon_stroke_linecap
        , string polygon_stroke_linejoin
        , string polygon_stroke_opacity
        , string polygon_stroke_width
        , string polygon_transform)
        {
            Point transf = getTransform(polygon_transform);
            double angle = getRotateAngle(polygon_transform);
            double strokewidth = iwbToWidth(polygon_stroke_width, 0d);
            if (!string.IsNullOrEmpty(polygon_stroke_width) && strokewidth > 0d)
            {
                System.Windows.Ink.Stroke strk = null;
                StylusPointCollection stylPointCol = null;
                if (polygon_id.IndexOf("_NormalPenStroke_") > -1)
                {
                    // Every branch builds a closed point list, so the stroke returns to its first
                    // point.
                    stylPointCol = stringArr2StylusPointCollection(polygon_points, ref transf,true);
                    strk = new NormalPenStroke(stylPointCol);
                }
                else if (polygon_id.IndexOf("_PressureStroke_") > -1)
                {
                    stylPointCol = stringArr2StylusPointCollection(polygon_points, ref transf, true);
                    strk = new PressureStroke(stylPointCol);
                }
                else if (polygon_id.IndexOf("_HighlightPenStroke_") > -1)
                {
                    stylPointCol = stringArr2StylusPointCollection(polygon_points, ref transf, true);
                    strk = new HighlightPenStroke(stylPointCol);
                    // Highlight strokes are drawn at a fixed stroke opacity of 0.5 with
                    // IsHighlighter turned off, whatever the file says.
                    polygon_stroke_opacity = "0.5";
                    strk.DrawingAttributes.IsHighlighter = false;
                }
                else
                {
                    stylPointCol = stringArr2StylusPointCollection(polygon_points, ref transf, true);
                    strk = new System.Windows.Ink.Stroke(stylPointCol);
                }

                strk.DrawingAttributes.Height = strokewidth;
                // Highlighter strokes get a pen width of one third of the height; all other
                // strokes get equal width and height.
                if (strk.DrawingAttributes.IsHighlighter)
                {
                    //canvas에서 기본 사이즈 지정할떄는 비율을 3으로 하는중
                    strk.DrawingAttributes.Width = strk.DrawingAttributes.Height / 3d;
                }
                else
                {
                    strk.DrawingAttributes.Width = strk.DrawingAttributes.Height;
                }
                strk.DrawingAttributes.Color = rgb2Color(polygon_stroke, polygon_stroke_opacity);
                ((InkCanvas)canvas).Strokes.Add(strk);
            }
            // Fill is checked separately from the stroke, so a polygon with only a fill still
            // produces a shape.
            if (!(polygon_fill == "none") && !string.IsNullOrEmpty(polygon_fill))
            {
                // The fill colour is parsed opaque, and fill-opacity, defaulting to 1, is passed
                // separately to AddPolygon.
                System.Windows.Media.Color polcol = rgb2Color(polygon_fill, "1");
                PointCollection polPoint = stringArr2PointCollection(polygon_points, ref transf, true);
                canvas.AddPolygon(polPoint, polcol, CNativeWIN32.ToDouble(polygon_fill_opacity, 1d), angle);
            }
        }
        /// <summary>
        /// Turns "x,y" tokens into points offset by transf, skipping tokens without a comma. With
        /// bClose, the first token is appended again to close the shape. Example: ["0,0", "10,0",
        /// "10,10"] with translate(5,5) gives (5,5), (15,5), (15,15), (5,5). An empty array would
        /// index past its end at the closing step; the polygon caller always passes at least one
        /// token, since splitting a string yields at least one element. transf is passed by
        /// reference but only read.
        /// </summary>
        private PointCollection stringArr2PointCollection(string[] polyline_points, ref Point transf, bool bClose)
        { 
            PointCollection pcl = new PointCollection();
            System.Windows.Point onep;
            string[] polypointarr = null;
            for (int p = 0; p < polyline_points.Length; p++)
            {
                polypointarr = polyline_points[p].Split(new char[] { ',' });
                if (polypointarr.Length > 1)
                {
                    onep = new System.Windows.Point(CNativeWIN32.ToDouble(polypointarr[0], 0d) + transf.X
                    , CNativeWIN32.ToDouble(polypointarr[1], 0d) + transf.Y);
                    pcl.Add(onep);
                }
            }
            if (bClose)
            {
                // If the first token was skipped for lacking a comma, nothing is appended here and
                // the shape is left open.
                polypointarr = polyline_points[0].Split(new char[] { ',' });
                if (polypointarr.Length > 1)
                {
                    onep = new System.Windows.Point(CNativeWIN32.ToDouble(polypointarr[0], 0d) + transf.X
                    , CNativeWIN32.ToDouble(polypointarr[1], 0d) + transf.Y);
                    pcl.Add(onep);
                }
            }
            return pcl;
        }
        /// <summary>
        /// Converts a line into a two-point stroke from (x1,y1) to (x2,y2), each point shifted by
        /// the translate. The id markers choose the stroke class in the same order as for polygons.
        /// The stroke is added with the drawing attributes its class starts with.
        /// </summary>
        private void DoIwbLineProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string line_id
        , string line_stroke
        , string line_stroke_dasharray
        , string line_stroke_linecap
        , string line_stroke_opacity
        , string line_stroke_width
        , string line_transform
        , string line_x1
        , string line_x2
        , string line_y1
        , string line_y2)
        {
            System.Windows.Ink.Stroke strk = null;
            Point transLine = getTransform(line_transform);

            if (line_id.IndexOf("_NormalPenStroke_") > -1)
            {
                StylusPointCollection stylPointCol = new StylusPointCollection();
                StylusPoint stylPoint1 = new StylusPoint(CNativeWIN32.ToDouble(line_x1, 0d) + transLine.X, CNativeWIN32.ToDouble(line_y1, 0d) + transLine.Y);
                stylPointCol.Add(stylPoint1);
                StylusPoint stylPoint2 = new StylusPoint(CNativeWIN32.ToDouble(line_x2, 0d) + transLine.X, CNativeWIN32.ToDouble(line_y2, 0d) + transLine.Y);
                stylPointCol.Add(stylPoint2);
                strk = new NormalPenStroke(stylPointCol);
            }
            else if (line_id.IndexOf("_PressureStroke_") > -1)
            {
                StylusPointCollection stylPointCol = new StylusPointCollection();
                StylusPoint stylPoint1 = new StylusPoint(CNativeWIN32.ToDouble(line_x1, 0d) + transLine.X, CNativeWIN32.ToDouble(line_y1, 0d) + transLine.Y);
                stylPointCol.Add(stylPoint1);
                StylusPoint stylPoint2 = new StylusPoint(CNativeWIN32.ToDouble(line_x2, 0d) + transLine.X, CNativeWIN32.ToDouble(line_y2, 0d) + transLine.Y);
                stylPointCol.Add(stylPoint2);
                strk = new PressureStroke(stylPointCol);
            }
            else if (line_id.IndexOf("_HighlightPenStroke_") > -1)
            {
                StylusPointCollection stylPointCol = new StylusPointCollection();
                StylusPoint stylPoint1 = new StylusPoint(CNativeWIN32.ToDouble(line_x1, 0d) + transLine.X, CNativeWIN32.ToDouble(line_y1, 0d) + transLine.Y);
                stylPointCol.Add(stylPoint1);
                StylusPoint stylPoint2 = new StylusPoint(CNativeWIN32.ToDouble(line_x2, 0d) + transLine.X, CNativeWIN32.ToDouble(line_y2, 0d) + transLine.Y);
                stylPointCol.Add(stylPoint2);
                strk = new HighlightPenStroke(stylPointCol);
            }
            else
            {
                StylusPointCollection stylPointCol = new StylusPointCollection();
                StylusPoint stylPoint1 = new StylusPoint(CNativeWIN32.ToDouble(line_x1, 0d) + transLine.X, CNativeWIN32.ToDouble(line_y1, 0d) + transLine.Y);
                stylPointCol.Add(stylPoint1);
                StylusPoint stylPoint2 = new StylusPoint(CNativeWIN32.ToDouble(line_x2, 0d) + transLine.X, CNativeWIN32.ToDouble(line_y2, 0d) + transLine.Y);
                stylPointCol.Add(stylPoint2);
                strk = new System.Windows.Ink.Stroke(stylPointCol);
            }

            ((InkCanvas)canvas).Strokes.Add(strk);
        }
        /// <summary>
        /// Converts an image. An id containing "_BG_" marks it page-covering, and so does a width
        /// wider than canvasWidth, which is then clamped to canvasWidth. Missing width and height
        /// default to the first page's size for page-covering images and to 100 otherwise. Sizes of
        /// other images are scaled by the zoom view's extent over the ink presenter's size; for
        /// example, width 200 with extent 1600 and presenter width 800 becomes 400.
        /// </summary>
        private void DoIwbImageProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string image_id
        , string image_fill_opacity
        , string image_height
        , string image_href
        , string image_requiredExtension
        , string image_transform
        , string image_width
        , string image_x
        , string image_y)
        {
            bool bIsPageCor = false;
            //IWBDOC DrawCanvas11_BG_1 is background color
            if (image_id.IndexOf("_BG_") > -1)
            {
                bIsPageCor = true;
            }

            var transformImage1 = getTransform(image_transform);
            double angle1 = getRotateAngle(image_transform);
            // The width default is chosen before the canvas-width check, while the height default
            // below sees bIsPageCor after that check may have set it.
            double image_width_val = CNativeWIN32.ToDouble(image_width, bIsPageCor? this.first_page_width:100d); 
            if (image_width_val > canvasWidth)
            {
                image_width_val = canvasWidth;
                bIsPageCor = true;
            }
            double image_height_val=1d;
            double image_width_val2=1d; 
            double image_x_val=0d;
            double image_y_val=0d;
            image_width_val2 = image_width_val;
            image_height_val = CNativeWIN32.ToDouble(image_height, bIsPageCor ? this.first_page_height : 100d ); 
            if (!bIsPageCor)
            {
                image_width_val2 = image_width_val2 * (PowerInkWindow.Instance.zoomView.ExtentWidth / PowerInkWindow.Instance.inkPresenter.Width);
                image_height_val = image_height_val * (PowerInkWindow.Instance.zoomView.ExtentHeight / PowerInkWindow.Instance.inkPresenter.Height);
            }
            image_x_val = CNativeWIN32.ToDouble(image_x, 0d) + transformImage1.X;
            image_y_val = CNativeWIN32.ToDouble(image_y, 0d) + transformImage1.Y;
            // Either final dimension at or below 100 sets the fault flag passed to the viewer.
            bool bFault = false;
            if (image_width_val2 <= 100d || image_height_val <= 100d)
            {
                bFault = true;
            }
            // Source size defaults to the raw href, and an href containing "_Fill_" sets the flag
            // passed after bFault.
            PowerInkWindow.Instance.viewer_ImageAttachedEvent2(canvas, image_href, angle1
            , new System.Windows.Point(image_width_val2, image_height_val)
            , new System.Windows.Point(image_x_val, image_y_val)
            , new System.Windows.Point(0d, 0d)
            , new System.Windows.Point(1d, 1d), false, bIsPageCor, bFault, (-1 < image_href.IndexOf("_Fill_")), false);
        }
        /// <summary>
        /// Reads the first number inside the first "rotate(" of a transform string; no rotate gives
        /// 0. A rotate with no closing parenthesis after it makes Substring throw, and the
        /// element-level catch blocks absorb that.
        /// </summary>
        private double getRotateAngle(string image_transform)
        {
            double angle = 0d; 
            int elepos = image_transform.IndexOf("rotate");
            if (-1 < elepos)
            {
                string rest = image_transform.Substring(elepos + 6);  // (130,130) scale(0.6, 0.6) translate(119.7, 171.8)
                int elepos2 = rest.IndexOf(")");
                rest = rest.Substring(0, elepos2).Replace("(", "").Replace(")", "");
                var arr = rest.Split(new char[] { ',' });  
                if (arr.Length > 0)
                {
                    // For "rotate(30,130,130) ..." the token list is ["30", "130", "130"], so the
                    // angle is 30 and the centre values are dropped.
                    angle = CNativeWIN32.ToDouble(arr[0],0);
                }
            }
            return angle;
        }
        /// <summary>
        /// Reads the offset from the first "translate(" in a transform string; with no translate
        /// the point stays (0,0), and scale and other parts are not applied. For "translate(119.7,
        /// 171.8)", X is 119.7 and Y comes from " 171.8". A missing ")" after translate makes
        /// Substring throw.
        /// </summary>
        private Point getTransform(string image_transform)
        {
            Point trans = new Point(0d, 0d);
            int elepos = image_transform.IndexOf("translate");
            if (-1 < elepos)
            {
                string rest = image_transform.Substring(elepos + 9);  // (130,130) scale(0.6, 0.6) translate(119.7, 171.8)
                int elepos2 = rest.IndexOf(")");
                rest = rest.Substring(0, elepos2).Replace("(", "").Replace(")", "");
                var arr = rest.Split(new char[] { ',' });  //translate(0 -1.000001)
                if (arr.Length > 0)
                {
                    trans.X = CNativeWIN32.ToDouble(arr[0], 0);
                    if (arr.Length > 1)
                    {
                        trans.Y = CNativeWIN32.ToDouble(arr[1], 0);
                    }
                }
            }
            return trans;
        }
        /// <summary>
        /// Stores a group's style attributes in the gg_ fields; nothing is drawn, and each later g
        /// overwrites the values left by the previous one.
        /// </summary>
        private void DoIwbGProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string g_fill
        , string g_fill_opacity
        , string g_stroke
        , string g_stroke_dasharray
        , string g_stroke_linecap
        , string g_stroke_linejoin
        , string g_stroke_opacity
        , string g_stroke_width
        , string g_transform)
        {
            gg_fill = g_fill;
            gg_fill_opacity = g_fill_opacity;
            gg_stroke = g_stroke;
            gg_stroke_dasharray = g_stroke_dasharray;
            gg_stroke_linecap = g_stroke_linecap;
            gg_stroke_linejoin = g_stroke_linejoin;
            gg_stroke_opacity = g_stroke_opacity;
            gg_stroke_width = g_stroke_width;
            gg_transform = g_transform;
        }
        /// <summary>
        /// Converts an ellipse. The centre is shifted by the translate, and the bounding-box
        /// corners (cx-rx, cy-ry) and (cx+rx, cy+ry) form a two-point stroke; for example, cx=50,
        /// cy=40, rx=20, ry=10 gives (30,30) and (70,50). getGeoStroke_EllipseShapeBrush returns
        /// the stroke that is actually added. When fill is set, the points of that returned stroke
        /// outline the fill polygon, with the rotate angle applied only to the fill.
        /// </summary>
        private void DoIwbEllipseProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas
        , string ellipse_cx
        , string ellipse_cy
        , string ellipse_fill
        , string ellipse_fill_opacity
        , string ellipse_id
        , string ellipse_rx
        , string ellipse_ry
        , string ellipse_stroke
        , string ellipse_stroke_dasharray
        , string ellipse_stroke_linecap
        , string ellipse_stroke_opacity
        , string ellipse_stroke_width
        , string ellipse_transform)
        {
            System.Windows.Ink.Stroke strk = null;
            StylusPointCollection stylPointCol = new StylusPointCollection();
            var transform_ellipse = getTransform(ellipse_transform);
            double angle = getRotateAngle(ellipse_transform);
            double ellipse_cx_val = CNativeWIN32.ToDouble(ellipse_cx, 0d) + transform_ellipse.X;
            double ellipse_cy_val = CNativeWIN32.ToDouble(ellipse_cy, 0d) + transform_ellipse.Y;
            // Radii are not shifted by the translate; missing radii count as 0, which puts both
            // corners on the centre.
            double ellipse_rx_val = CNativeWIN32.ToDouble(ellipse_rx, 0d);
            double ellipse_ry_val = CNativeWIN32.ToDouble(ellipse_ry, 0d);

            stylPointCol.Add(new StylusPoint(ellipse_cx_val - ellipse_rx_val, ellipse_cy_val - ellipse_ry_val));
            stylPointCol.Add(new StylusPoint(ellipse_cx_val + ellipse_rx_val, ellipse_cy_val + ellipse_ry_val));
            strk = new System.Windows.Ink.Stroke(stylPointCol);

            strk = PowerInkWindow.Instance.getGeoStroke_EllipseShapeBrush(ref strk);
            ((InkCanvas)canvas).Strokes.Add(strk);

            if (!string.IsNullOrEmpty(ellipse_fill))
            {
                System.Windows.Media.Color col = rgb2Color(ellipse_fill, ellipse_fill_opacity);
                PointCollection pcl = GetPointCollectionByStroke(strk);
                canvas.AddPolygon(pcl, col, CNativeWIN32.ToDouble(ellipse_fill_opacity, 1d), angle);
            }

        }
        /// <summary>
        /// Copies the stroke's stylus point positions, in order, into a PointCollection, dropping
        /// pressure. The fill polygon therefore follows exactly the outline the ellipse stroke
        /// traces.
        /// </summary>
        private PointCollection GetPointCollectionByStroke(System.Windows.Ink.Stroke strk)
        {
            PointCollection pclreturn = new PointCollection();
            {
                int pcnt = strk.StylusPoints.Count;
                StylusPoint ps1;
                for (int a = 0; a < pcnt; a++)
                {
                    ps1 = strk.StylusPoints[a];
                    pclreturn.Add(new System.Windows.Point(ps1.X, ps1.Y));
                }
            }
            return pclreturn;
        }
        #endregion iwb processing
    }
}
