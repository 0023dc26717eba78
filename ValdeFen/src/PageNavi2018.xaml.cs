using PenTouchCommon;
using PowerInkLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Linq;

using Microsoft.Win32;
using ValdeFen;

namespace ValdeFen
{
	/// <summary>
	/// PageNavi2018.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
	{
        public void OpenDocuFile(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);

            PowerInkWindow pi = (PowerInkWindow)System.Windows.Application.Current.MainWindow;

            WrapPanel sp;
            System.Diagnostics.Process gifPlayProcess = null;


            try
            {
                gifPlayProcess = PowerInkWindow.playAniGif(gifPlayProcess);

                if (fi.Extension.ToLower() == ".iwb" || fi.Extension.ToLower() == ".zip")
                {
                    m_OnImportIWB = true;
                    PageHolder CurSli = null;
                    PowerInkCanvas canvas = null;

                    string iwb_zipFull = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp" + Utils.SEPA + CNativeWIN32.TickMillis() + ".zip";
                    try
                    {
                        CNativeWIN32.FileCopy_makedir(fileName, iwb_zipFull);
                    }
                    catch (System.IO.IOException ie)
                    {
                        if (gifPlayProcess != null) gifPlayProcess = PowerInkWindow.gifPlay_Program_Kill(gifPlayProcess);
                        PowerInkWindow.bSplashNotNeed = true;
                        Utils.MessageBoxShow(ie.Message + fileName);
                        return;
                        
                    }
                    catch (Exception ex)
                    {
                        if (gifPlayProcess != null) gifPlayProcess = PowerInkWindow.gifPlay_Program_Kill(gifPlayProcess);
                        throw ex;
                    }
                    Thread.Sleep(1000);
                    string iwb_str_dir = "iwb" + CNativeWIN32.getYYYYMMDD_HHmmss();
                    string iwb_dirfull = PowerInkConfig.DataRootPath + Utils.SEPA + "tmp" + Utils.SEPA + iwb_str_dir;

                    CNativeWIN32.UnZip(iwb_dirfull, iwb_zipFull);

                    String strContentXml = iwb_dirfull + Utils.SEPA + "content.xml";
                    Thread.Sleep(delayzip);

                    FileInfo cfi = new FileInfo(strContentXml);
                    if (false == cfi.Exists)
                    {
                        if (gifPlayProcess != null) gifPlayProcess = PowerInkWindow.gifPlay_Program_Kill(gifPlayProcess);
                        Utils.MessageBoxShow("The file is damaged.: " + fileName);
                        return;


                    }

                    XDocument xdoc = null;
                    XmlReaderSettings xmlSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    try
                    {
                        using (XmlReader xr = XmlReader.Create(strContentXml, xmlSettings))
                        {
                            xdoc = XDocument.Load(xr, LoadOptions.None);
                        }
                    }
                    catch (XmlException te)
                    {
                        String str = System.IO.File.ReadAllText(strContentXml);
                        String str2 = CNativeWIN32.sanitizeText(str);
                        String strContentXml2 = iwb_dirfull + Utils.SEPA + "content2.xml";
                        System.IO.File.WriteAllText(strContentXml2, str2);

                        using (XmlReader xr2 = XmlReader.Create(strContentXml2, xmlSettings))
                        {
                            xdoc = XDocument.Load(xr2, LoadOptions.None);
                        }
                    }

                    var childList = xdoc.Root.Elements().Select((XElement el) => el);

                    #region 파싱;
                    String vname = null;
                    String vvalue = null;
                    sp = new WrapPanel();
                    PageDocuFile = "";
                    int pageIdx = 0;


                    pageIdx = (int)currentPage;
                    if (pageIdx < 0) pageIdx = 0;



                    Action action = null;
                    Action innerAction = null;
                    List<PageHolder> sliList = new List<PageHolder>();
                    int pageCnt = 0;

                    action = delegate()
                    {
                        foreach (XElement xele in childList)    //A01, PSOffice2016에서 넘어온 .iwb파일의 Childe elemet는 <document>하나이다.
                        {
                            CNativeWIN32.CPUSleep();
                            if (xele.Name.LocalName.Equals("document"))
                            {
                                IEnumerable<XElement> elementsA01 = xele.Elements();
                                innerAction = null;
                                int cnt_nav = 0;
                                foreach (XElement xele2 in elementsA01)
                                {
                                    #region body
                                    {
                                        pageCnt++;
                                        m_selectedPageHolder = new PageHolder(pageCnt, "");
                                        m_selectedPageHolder.PageNumber = pageCnt;

                                        CurSli = m_selectedPageHolder;
                                        canvas = m_selectedPageHolder.canvas;
                                        ((PowerInkCanvas)m_selectedPageHolder.canvas).IsModified = true;
                                        ((PowerInkCanvas)m_selectedPageHolder.canvas).Strokes.Clear();
                                        ((PowerInkCanvas)m_selectedPageHolder.canvas).Children.Clear();
                                        ((PowerInkCanvas)m_selectedPageHolder.canvas).Background = new SolidColorBrush(new System.Windows.Media.Color { A = 255, R = 0xff, G = 0xff, B = 0xff });


                                        ((PowerInkCanvas)m_selectedPageHolder.canvas).IsModified = true;

                                        if (0 < pageIdx && pageCnt - 1 == pageIdx - 1)
                                        {
                                            currentPage = pageCnt;
                                            cnt_nav = pageCnt;
                                        }

                                        innerAction = delegate()
                                        {
                                            foreach (XElement xele3 in xele2.Elements())
                                            {
                                                CNativeWIN32.CPUSleep();

                                                 Dictionary<string, object> smap = new Dictionary<string, object>() { };
                                                 smap.Add(xele3.Name.LocalName, "Y".ToString());
                                                 IEnumerable<XAttribute> ilist = xele3.Attributes();  
                                                 foreach(XAttribute xat in ilist) 
                                                 { 
                                                     smap.Add(xat.Name.LocalName,xat.Value.ToString()); 
                                                 }
                                                
                                                 String str_doc_root = iwb_dirfull + Utils.SEPA;

                                                #region  gg
                                                 if (xele3.Name.LocalName.Equals("g"))
                                                 {
                                                    string g_fill = null;
                                                    string g_fill_opacity=null;
                                                    string g_stroke = null;
                                                    string g_stroke_dasharray = null;
                                                    string g_stroke_linecap = null;
                                                    string g_stroke_linejoin = null;
                                                    string g_stroke_opacity = null;
                                                    string g_stroke_width = null;
                                                    string g_transform = null;

                                                    if (smap.ContainsKey("fill")) g_fill = (String)smap["fill"];
                                                    if (smap.ContainsKey("fill-opacity")) g_fill_opacity = (String)smap["fill-opacity"];
                                                    if (smap.ContainsKey("stroke")) g_stroke = (String)smap["stroke"];
                                                    if (smap.ContainsKey("stroke-dasharray")) g_stroke_dasharray = (String)smap["stroke-dasharray"];
                                                    if (smap.ContainsKey("stroke-linecap")) g_stroke_linecap = (String)smap["stroke-linecap"];
                                                    if (smap.ContainsKey("stroke-linejoin")) g_stroke_linejoin = (String)smap["stroke-linejoin"];
                                                    if (smap.ContainsKey("stroke-opacity")) g_stroke_opacity = (String)smap["stroke-opacity"];
                                                    if (smap.ContainsKey("stroke-width")) g_stroke_width = (String)smap["stroke-width"];
                                                    if (smap.ContainsKey("transform")) g_transform = (String)smap["transform"];

                                                    DoIwbGProcess(ref CurSli, ref canvas, g_fill, g_fill_opacity, g_stroke, g_stroke_dasharray, g_stroke_linecap, g_stroke_linejoin, 
                                                        g_stroke_opacity, g_stroke_width, g_transform);
                                                }
                                                #endregion //gg


                                                #region TEXTAREA
                                                 if (xele3.Name.LocalName.Equals("textarea"))
                                                 {
                                                     string textarea_fill = null;
                                                     string textarea_font_family = null;
                                                     string textarea_font_size = null;
                                                     string textarea_font_stretch = null;
                                                     string textarea_font_style = null;
                                                     string textarea_font_weight = null;
                                                     string textarea_height = null;
                                                     string textarea_id = null;
                                                     string textarea_text_align = null;
                                                     string textarea_text_decoration = null;
                                                     string textarea_transform = null;
                                                     string textarea_width = null;


                                                     string textarea_x = null;
                                                     string textarea_y = null;

                                                     if (smap.ContainsKey("fill")) textarea_fill = (String)smap["fill"];
                                                     if (smap.ContainsKey("font-family")) textarea_font_family = (String)smap["font-family"];
                                                     if (smap.ContainsKey("font-size")) textarea_font_size = (String)smap["font-size"];
                                                     if (smap.ContainsKey("font-stretch")) textarea_font_stretch = (String)smap["font-stretch"];
                                                     if (smap.ContainsKey("font-style")) textarea_font_style = (String)smap["font-style"];
                                                     if (smap.ContainsKey("font-weight")) textarea_font_weight = (String)smap["font-weight"];
                                                     if (smap.ContainsKey("height")) textarea_height = (String)smap["height"];
                                                     if (smap.ContainsKey("id")) textarea_id = (String)smap["id"];
                                                     if (smap.ContainsKey("text-align")) textarea_text_align = (String)smap["text-align"];
                                                     if (smap.ContainsKey("text-decoration")) textarea_text_decoration = (String)smap["text-decoration"];
                                                     if (smap.ContainsKey("transform")) textarea_transform = (String)smap["transform"];
                                                     if (smap.ContainsKey("width")) textarea_width = (String)smap["width"];
                                                     if (smap.ContainsKey("x")) textarea_x = (String)smap["x"];
                                                     if (smap.ContainsKey("y")) textarea_y = (String)smap["y"];

                                                     DoIwbTextareaProcess(ref CurSli, ref canvas, textarea_fill, textarea_font_family, textarea_font_size, textarea_font_stretch, 
                                                         textarea_font_style, textarea_font_weight, textarea_height, textarea_id, textarea_text_align, textarea_text_decoration,
                                                         textarea_transform, textarea_width, textarea_x, textarea_y, xele3);


                                                 }
                                                #endregion //TEXTAREA

                                                #region   TEXT
                                                 if (xele3.Name.LocalName.Equals("text"))
                                                 {
                                                     string text_fill = null;
                                                     string text_font_family = null;
                                                     string text_font_size = null;
                                                     string text_font_stretch = null;
                                                     string text_font_style = null;
                                                     string text_font_weight = null;
                                                     string text_id = null;
                                                     string text_transform = null;
                                                     string text_x = null;
                                                     string text_y = null;


                                                     if (smap.ContainsKey("fill")) text_fill = (String)smap["fill"];
                                                     if (smap.ContainsKey("font-family")) text_font_family = (String)smap["font-family"];
                                                     if (smap.ContainsKey("font-size")) text_font_size = (String)smap["font-size"];
                                                     if (smap.ContainsKey("font-stretch")) text_font_stretch = (String)smap["font-stretch"];
                                                     if (smap.ContainsKey("font-style")) text_font_style = (String)smap["font-style"];
                                                     if (smap.ContainsKey("font-weight")) text_font_weight = (String)smap["font-weight"];
                                                     if (smap.ContainsKey("id")) text_id = (String)smap["id"];
                                                     if (smap.ContainsKey("transform")) text_transform = (String)smap["transform"];
                                                     if (smap.ContainsKey("x")) text_x = (String)smap["x"];
                                                     if (smap.ContainsKey("y")) text_y = (String)smap["y"];

                                                     DoIwbTextProcess(ref CurSli, ref canvas, text_fill, text_font_family, text_font_size, text_font_stretch, 
                                                         text_font_style, text_font_weight, text_id, text_transform, text_x, text_y, xele3);


                                                 }
                                                #endregion //TEXT

                                                #region tspan
                                                 if (xele3.Name.LocalName.Equals("tspan"))
                                                 {
                                                     string tspan_fill = null; string tspan_font_family=null;
                                                     string tspan_font_size =null;string tspan_font_stretch=null;
                                                     string tspan_font_style=null; string tspan_font_weight=null;
                                                     string tspan_id=null; string tspan_text_align=null;
                                                     string tspan_text_decoration=null;string tspan_transform=null;
                                                     string tspan_x=null;string tspan_y=null;
                                                     
                                                     if (smap.ContainsKey("fill")) tspan_fill = (String)smap["fill"];
                                                     if (smap.ContainsKey("font-family")) tspan_font_family = (String)smap["font-family"];
                                                     if (smap.ContainsKey("font-size")) tspan_font_size = (String)smap["font-size"];
                                                     if (smap.ContainsKey("font-stretch")) tspan_font_stretch = (String)smap["font-stretch"];
                                                     if (smap.ContainsKey("font-style")) tspan_font_style = (String)smap["font-style"];
                                                     if (smap.ContainsKey("font-weight")) tspan_font_weight = (String)smap["font-weight"];
                                                     if (smap.ContainsKey("id")) tspan_id = (String)smap["id"];
                                                     if (smap.ContainsKey("text-align")) tspan_text_align = (String)smap["text-align"];
                                                     if (smap.ContainsKey("text-decoration")) tspan_text_decoration = (String)smap["text-decoration"];
                                                     if (smap.ContainsKey("transform")) tspan_transform = (String)smap["transform"];
                                                     if (smap.ContainsKey("x")) tspan_x = (String)smap["x"];
                                                     if (smap.ContainsKey("y")) tspan_y= (String)smap["y"];

                                                     DoIwbTspanProcess(ref CurSli, ref canvas, tspan_fill, tspan_font_family, tspan_font_size, tspan_font_stretch, 
                                                         tspan_font_style, tspan_font_weight, tspan_id, tspan_text_align, tspan_text_decoration,
                                                         tspan_transform, xele3, tspan_x, tspan_y);

                                                 }
                                                #endregion  //tspan

                                                #region RECT
                                                 if (xele3.Name.LocalName.Equals("rect"))
                                                 {
                                                     string rect_fill = null;
                                                     string rect_fill_opacity=null;
                                                     string rect_height=null;
                                                     string rect_id=null;
                                                     string rect_stroke=null;
                                                     string rect_stroke_dasharray=null;
                                                     string rect_stroke_linecap=null;
                                                     string rect_stroke_linejoin=null;
                                                     string rect_stroke_opacity=null;
                                                     string rect_stroke_width=null;
                                                     string rect_transform=null;
                                                     string rect_width=null;
                                                     string rect_x=null;
                                                     string rect_y=null;

                                                     if (smap.ContainsKey("fill")) rect_fill = (String)smap["fill"];
                                                     if (smap.ContainsKey("fill-opacity")) rect_fill_opacity = (String)smap["fill-opacity"];
                                                     if (smap.ContainsKey("height")) rect_height = (String)smap["height"];
                                                     if (smap.ContainsKey("id")) rect_id = (String)smap["id"];
                                                     if (smap.ContainsKey("stroke")) rect_stroke = (String)smap["stroke"];
                                                     if (smap.ContainsKey("stroke-dasharray")) rect_stroke_dasharray = (String)smap["stroke-dasharray"];
                                                     if (smap.ContainsKey("stroke-linecap")) rect_stroke_linecap = (String)smap["stroke-linecap"];
                                                     if (smap.ContainsKey("stroke-linejoin")) rect_stroke_linejoin = (String)smap["stroke-linejoin"];
                                                     if (smap.ContainsKey("stroke-opacity")) rect_stroke_opacity = (String)smap["stroke-opacity"];
                                                     if (smap.ContainsKey("stroke-width")) rect_stroke_width = (String)smap["stroke-width"];
                                                     if (smap.ContainsKey("transform")) rect_transform = (String)smap["transform"];
                                                     if (smap.ContainsKey("width")) rect_width = (String)smap["width"];
                                                     if (smap.ContainsKey("x")) rect_x = (String)smap["x"];
                                                     if (smap.ContainsKey("y")) rect_y = (String)smap["y"];

                                                     DoIwbRectProcess(ref CurSli, ref canvas, rect_fill, rect_fill_opacity, rect_height, rect_id, rect_stroke, 
                                                         rect_stroke_dasharray, rect_stroke_linecap, rect_stroke_linejoin, rect_stroke_opacity, rect_stroke_width,
                                                         rect_transform, rect_width, rect_x, rect_y);
                                                 }
                                                #endregion //RECT

                                                #region PLOYGON
                                                 if (xele3.Name.LocalName.Equals("polygon"))
                                                 {
                                                     string polygon_fill= null;
                                                     string polygon_fill_opacity=null;
                                                     string polygon_id=null;
                                                     string[] polygon_points=null;
                                                     string polygon_stroke=null;
                                                     string polygon_stroke_dasharray=null;
                                                     string polygon_stroke_linecap=null;
                                                     string polygon_stroke_linejoin=null;
                                                     string polygon_stroke_opacity=null;
                                                     string polygon_stroke_width=null;
                                                     string polygon_transform=null;

                                                     if (smap.ContainsKey("fill")) polygon_fill = (String)smap["fill"];
                                                     if (smap.ContainsKey("fill-opacity")) polygon_fill_opacity = (String)smap["fill-opacity"];
                                                     if (smap.ContainsKey("id")) polygon_id = (String)smap["id"];
                                                     if (smap.ContainsKey("points")) polygon_points = ((String)smap["points"]).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                                     if (smap.ContainsKey("stroke")) polygon_stroke = (String)smap["stroke"];
                                                     if (smap.ContainsKey("stroke-dasharray")) polygon_stroke_dasharray = (String)smap["stroke-dasharray"];
                                                     if (smap.ContainsKey("stroke-linecap")) polygon_stroke_linecap = (String)smap["stroke-linecap"];
                                                     if (smap.ContainsKey("stroke-linejoin")) polygon_stroke_linejoin = (String)smap["stroke-linejoin"];
                                                     if (smap.ContainsKey("stroke-opacity")) polygon_stroke_opacity = (String)smap["stroke-opacity"];
                                                     if (smap.ContainsKey("stroke-width")) polygon_stroke_width = (String)smap["stroke-width"];
                                                     if (smap.ContainsKey("transform")) polygon_transform = (String)smap["transform"];

                                                     DoIwbPolygonProcess(ref CurSli, ref canvas, polygon_fill, polygon_fill_opacity, polygon_id, polygon_points,
                                                         polygon_stroke, polygon_stroke_dasharray, polygon_stroke_linecap, polygon_stroke_linejoin,
                                                         polygon_stroke_opacity, polygon_stroke_width, polygon_transform);
                                                 }
                                                #endregion //PLOYGON

                                                #region LINE
                                                 if (xele3.Name.LocalName.Equals("line"))
                                                 {
                                                     string line_id = null;
                                                     string line_stroke = null;
                                                     string line_stroke_dasharray = null;
                                                     string line_stroke_linecap = null;
                                                     string line_stroke_opacity = null;
                                                     string line_stroke_width = null;
                                                     string line_transform = null;
                                                     string line_x1 = null;
                                                     string line_x2 = null;
                                                     string line_y1 = null;
                                                     string line_y2 = null;

                                                     if (smap.ContainsKey("id")) line_id = (String)smap["id"];
                                                     if (smap.ContainsKey("stroke")) line_stroke = (String)smap["stroke"];
                                                     if (smap.ContainsKey("stroke-dasharray")) line_stroke_dasharray = (String)smap["stroke-dasharray"];
                                                     if (smap.ContainsKey("stroke-linecap")) line_stroke_linecap = (String)smap["stroke-linecap"];
                                                     if (smap.ContainsKey("stroke-opacity")) line_stroke_opacity = (String)smap["stroke-opacity"];
                                                     if (smap.ContainsKey("stroke-width")) line_stroke_width = (String)smap["stroke-width"];
                                                     if (smap.ContainsKey("transform")) line_transform = (String)smap["transform"];
                                                     if (smap.ContainsKey("x1")) line_x1 = (String)smap["x1"];
                                                     if (smap.ContainsKey("x2")) line_x2 = (String)smap["x2"];
                                                     if (smap.ContainsKey("y1")) line_y1 = (String)smap["y1"];
                                                     if (smap.ContainsKey("y2")) line_y2 = (String)smap["y2"];

                                                     DoIwbLineProcess(ref CurSli, ref canvas, line_id, line_stroke, line_stroke_dasharray, 
                                                         line_stroke_linecap, line_stroke_opacity, line_stroke_width, line_transform, line_x1, 
                                                         line_x2, line_y1, line_y2);
                                                 }
                                                #endregion //line

                                                #region IMAGE
                                                 if (xele3.Name.LocalName.Equals("image"))
                                                 {
                                                     string image_id = null;
                                                     string image_fill_opacity = null;
                                                     string image_height = null;
                                                     string image_href = null;
                                                     string image_requiredExtension = null;
                                                     string image_transform = null;
                                                     string image_width = null;
                                                     string image_x = null;
                                                     string image_y = null;

                                                     if (smap.ContainsKey("id")) image_id = (String)smap["id"];
                                                     if (smap.ContainsKey("fill-opacity")) image_fill_opacity = (String)smap["fill-opacity"];
                                                     if (smap.ContainsKey("height")) image_height = (String)smap["height"];
                                                     if (smap.ContainsKey("href")) image_href = new IwbWalker { iwb_dirfull = iwb_dirfull }.IwbHrefPath((String)smap["href"]);
                                                     if (smap.ContainsKey("requiredExtension")) image_requiredExtension = (String)smap["requiredExtension"];
                                                     if (smap.ContainsKey("transform")) image_transform = (String)smap["transform"];
                                                     if (smap.ContainsKey("width")) image_width = (String)smap["width"];
                                                     if (smap.ContainsKey("x")) image_x = (String)smap["x"];
                                                     if (smap.ContainsKey("y")) image_y= (String)smap["y"];

                                                     DoIwbImageProcess(ref CurSli, ref canvas, image_id, image_fill_opacity, image_height, image_href,
                                                         image_requiredExtension, image_transform, image_width, image_x, image_y);
                                                 }
                                                #endregion //IMAGE

                                                #region VIDEO
                                                 if (xele3.Name.LocalName.Equals("video"))
                                                 {
                                                     string video_height = null;
                                                     string video_href = null;
                                                     string video_id = null;
                                                     string video_requiredExtension = null;
                                                     string video_transform = null;
                                                     string video_width = null;
                                                     string video_x = null;
                                                     string video_y = null;

                                                     if (smap.ContainsKey("id")) video_id = (String)smap["id"];
                                                     if (smap.ContainsKey("height")) video_height = (String)smap["height"];
                                                     if (smap.ContainsKey("href")) video_href = (String)smap["href"];
                                                     if (smap.ContainsKey("requiredExtension")) video_requiredExtension = (String)smap["requiredExtension"];
                                                     if (smap.ContainsKey("transform")) video_transform = (String)smap["transform"];
                                                     if (smap.ContainsKey("width")) video_width = (String)smap["width"];
                                                     if (smap.ContainsKey("x")) video_x = (String)smap["x"];
                                                     if (smap.ContainsKey("y")) video_y = (String)smap["y"];

                                                     DoIwbVidesProcess(ref CurSli, ref canvas, video_height, video_href, video_id, video_requiredExtension,
                                                         video_transform, video_width, video_x, video_y, str_doc_root);
                                                 }
                                                #endregion //VIDEO

                                                #region //GEO
                                                 if (xele3.Name.LocalName.Equals("ellipse"))
                                                 {
                                                     string ellipse_cx = null; 
                                                     string ellipse_cy = null;
                                                     string ellipse_fill = null;
                                                     string ellipse_fill_opacity = null;
                                                     string ellipse_id = null;
                                                     string ellipse_rx = null;
                                                     string ellipse_ry = null;
                                                     string ellipse_stroke = null;
                                                     string ellipse_stroke_dasharray = null;
                                                     string ellipse_stroke_linecap = null;
                                                     string ellipse_stroke_opacity = null;
                                                     string ellipse_stroke_width = null;
                                                     string ellipse_transform = null;

                                                     if (smap.ContainsKey("cx")) ellipse_cx = (String)smap["cx"];
                                                     if (smap.ContainsKey("cy")) ellipse_cy = (String)smap["cy"];
                                                     if (smap.ContainsKey("fill")) ellipse_fill = (String)smap["fill"];
                                                     if (smap.ContainsKey("fill-opacity")) ellipse_fill_opacity = (String)smap["fill-opacity"];
                                                     if (smap.ContainsKey("id")) ellipse_id = (String)smap["id"];
                                                     if (smap.ContainsKey("rx")) ellipse_rx = (String)smap["rx"];
                                                     if (smap.ContainsKey("ry")) ellipse_ry = (String)smap["ry"];
                                                     if (smap.ContainsKey("stroke")) ellipse_stroke = (String)smap["stroke"];
                                                     if (smap.ContainsKey("stroke-dasharray")) ellipse_stroke_dasharray = (String)smap["stroke-dasharray"];
                                                     if (smap.ContainsKey("stroke-linecap")) ellipse_stroke_linecap = (String)smap["stroke-linecap"];
                                                     if (smap.ContainsKey("stroke-opacity")) ellipse_stroke_opacity = (String)smap["stroke-opacity"];
                                                     if (smap.ContainsKey("stroke-width")) ellipse_stroke_width = (String)smap["stroke-width"];
                                                     if (smap.ContainsKey("transform")) ellipse_transform = (String)smap["transform"];



                                                     DoIwbEllipseProcess(ref CurSli, ref canvas, ellipse_cx, ellipse_cy, ellipse_fill, ellipse_fill_opacity, ellipse_id, ellipse_rx, 
                                                         ellipse_ry, ellipse_stroke, ellipse_stroke_dasharray, ellipse_stroke_linecap, 
                                                         ellipse_stroke_opacity, ellipse_stroke_width, ellipse_transform);
                                                 }
                                                #endregion //GEO


                                            }

                                            ((PowerInkCanvas)m_selectedPageHolder.canvas).IsModified = true;
                                            m_selectedPageHolder.XamlCanvas = XamlWriter.Save(m_selectedPageHolder.canvas);
                                            
                                        };

                                        innerAction.Invoke();

                                        m_selectedPageHolder.IsSelected = false;
                                        sliList.Add(m_selectedPageHolder);
                                        // The page joins the page list after the pages already there.
                                        ((WrapPanel)scrollview.Content).Children.Add(m_selectedPageHolder);
                                        m_selectedPageHolder.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                                        m_selectedPageHolder.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);
                                    }
                                    #endregion
                                }
                            }
                            else
                            {
                                // The other layout (an svg element holding page elements) is read by the element walker.
                                IwbWalker walker = new IwbWalker { navigator = this, childList = new XElement[] { xele }, iwb_dirfull = iwb_dirfull,
                                    CurSli = CurSli, canvas = canvas, pageIdx = pageIdx, pageCnt = pageCnt, sliList = sliList };
                                walker.action = walker.Walk;
                                walker.Walk();
                                CurSli = walker.CurSli;
                                canvas = walker.canvas;
                                pageIdx = walker.pageIdx;
                                pageCnt = walker.pageCnt;
                            }
                        }
                    };

                    // The page size where the file gives none (an svg element sets it): the screen's.
                    canvasWidth = (int)PowerInkWindow.SWidth();
                    canvasHeight = (int)PowerInkWindow.SHeight();
                    first_page_width = canvasWidth;
                    first_page_height = canvasHeight;
                    action.Invoke();
                    canvas.IsModified = true;
                    CurSli.XamlCanvas = XamlWriter.Save(canvas);

                    for (int i = pageCnt - 1; 0 <= i; i--)
                    {
                        m_selectedPageHolder = sliList[i];
                        CurSli = m_selectedPageHolder;
                        if (i != pageCnt - 1 && null != canvas)
                        {
                            smartClear(canvas.Children);
                            smartClear(canvas.Strokes);
                        }
                        canvas = m_selectedPageHolder.canvas;
                        canvas.InvalidateVisual();
                        System.Windows.Forms.Application.DoEvents();
                        CurSli.InvalidateVisual();
                        System.Windows.Forms.Application.DoEvents();
                        PowerInkWindow.Instance.CanvasInitialize(canvas, CurSli);
                        System.Windows.Forms.Application.DoEvents();
                        canvas.IsModified = true;
                        System.Windows.Forms.Application.DoEvents();
                        SaveCanvas(CurSli, canvas);
                        GC.Collect();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    smartClear(sliList);
                    sliList = null;
                    #endregion//파싱

                    // The first page read is shown; the page shown before keeps what was written on it.
                    SaveCurPage();
                    if (pi.CurSli != null) pi.CurSli.IsSelected = false;
                    m_selectedPageHolder.IsSelected = true;
                    pageChangedHandlers(m_selectedPageHolder);

                    sp = (WrapPanel)scrollview.Content;
                    NotifyPropertyChanged("PageCount");
                    pi.ToBeWindowMode = 0;
                    if (pi.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.EDUWHITE_SCREEN)
                    {
                        pi.bSkipCapture = true;
                    }
                    pi.cmdbGotoMode_Executed(null, null);

                }
                else
                {

                    if (!string.IsNullOrEmpty(mCurFileDoc) && mCurFileDoc.IndexOf("\\tmp.bdf") > -1)
                    {
                        String sa = (String)Localization.LocalizationManager.LocalizationProvider.GetValue("LastSaveQuestionBDF");

                        if (gifPlayProcess != null) gifPlayProcess = PowerInkWindow.gifPlay_Program_Kill(gifPlayProcess);
                        if (System.Windows.MessageBoxResult.Yes == Utils.MessageBoxShowYN(sa))
                        {
                            PowerInkWindow.Instance.bDoNotNotiBDFfirst = true;
                            SaveToNewFile();
                            PowerInkWindow.Instance.bDoNotNotiBDFfirst = false;
                        }

                    }
                    pi.CurSli = null;


                    StreamReader reader = null;

                    try
                    {
                        reader = new StreamReader(fileName);
                        sp = (WrapPanel)XamlReader.Load(XmlReader.Create(reader));
                    }
                    catch (FileNotFoundException fe)
                    {
                        if (gifPlayProcess != null) gifPlayProcess = PowerInkWindow.gifPlay_Program_Kill(gifPlayProcess);
                        Utils.MessageBoxShow(fileName + "\r\n" + fe.Message);
                        return;

                    }
                    catch (XamlParseException xe)
                    {
                        if (gifPlayProcess != null) gifPlayProcess = PowerInkWindow.gifPlay_Program_Kill(gifPlayProcess);
                        Utils.MessageBoxShow(fileName + "\r\n" + xe.Message);
                        return;
                    }
                    catch (Exception ex)
                    {
                        if (gifPlayProcess != null) gifPlayProcess = PowerInkWindow.gifPlay_Program_Kill(gifPlayProcess);
                        Utils.MessageBoxShow(fileName + "\r\n" + ex.Message);
                        return;

                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }

                    scrollview.Content = sp;

                    foreach (PageHolder pageHolder in sp.Children)
                    {
                        pageHolder.MouseLeftButtonDown += new MouseButtonEventHandler(sli_MouseLeftButtonDown);
                        pageHolder.MouseLeftButtonUp += new MouseButtonEventHandler(sli_MouseLeftButtonUp);
                        pageHolder.IsSelected = false;
                    }

                    NotifyPropertyChanged("PageCount");
                    if (sp.Children.Count > 0)
                    {
                        pageChangedHandlers(((PageHolder)sp.Children[0]));
                        currentPage = 1;
                    }

                    PageDocuFile = fileName;

                    pi.ToBeWindowMode = 0;
                    if (pi.CurrentWindowMode == PenTouchCommon.MYBOARD_MODE.EDUWHITE_SCREEN)
                    {
                        pi.bSkipCapture = true;
                    }
                    pi.cmdbGotoMode_Executed(null, null);

                    
                    if (Data.bAuth)
                    {
                        DispatcherTimer timer = new DispatcherTimer();
                        timer.Interval = TimeSpan.FromMilliseconds(500);
                        timer.Tick += new EventHandler(timer_Tick);
                        timer.Start();
                    }
                    
                }
            }
            finally
            {
                m_OnImportIWB = false;
                if (gifPlayProcess != null) gifPlayProcess = PowerInkWindow.gifPlay_Program_Kill(gifPlayProcess);
            }
        }

        void DoIwbTspanProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas,
            string tspan_fill, string tspan_font_family, string tspan_font_size, string tspan_font_stretch,
            string tspan_font_style, string tspan_font_weight, string tspan_id, string tspan_text_align,
            string tspan_text_decoration, string tspan_transform, XElement xele, string tspan_x, string tspan_y)
        {
            System.Windows.Point ptranf = getTransform(tspan_transform);

            double tspan_x_d = CNativeWIN32.ToDouble(tspan_x, 0) + ptranf.X;
            double tspan_y_d = CNativeWIN32.ToDouble(tspan_y, 0) + ptranf.Y;

            if (xele.Elements().Count() == 0 && !string.IsNullOrEmpty(xele.Value))
            {
                Rect r = new Rect(textPropertyX, textPropertyY, 0, 0);

                Color color;
                if (String.IsNullOrEmpty(tspan_fill))
                {
                    color = textPropertyFontColor;
                }
                else
                {
                    color = CNativeWIN32.getRgb2Color(tspan_fill, "1");
                }

                double font_size;
                if (String.IsNullOrEmpty(tspan_font_size))
                {
                    font_size = textPropertyFontSize;
                }
                else
                {
                    font_size = CNativeWIN32.getPixelDouble(tspan_font_size);
                }

                double angle = getRotateAngle(tspan_transform);

                canvas.PenToText2(xele.Value, font_size, tspan_font_family, r,
                color, "", tspan_font_style, tspan_font_weight, "", angle, textPropertyX, textPropertyY, tspan_x_d, tspan_y_d);
            }
            else
            {
                textPropertyX += tspan_x_d;
                textPropertyY += tspan_y_d;
            }

        }

        void DoIwbVidesProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string video_height, string video_href,
            string video_id, string video_requiredExtension, string video_transform, string video_width, string video_x,
            string video_y, string str_doc_root)
        {
            Point myv_posiiton = getTransform(video_transform);
            canvas.AddWebBrowserWithFlash(video_height, video_href, video_id, video_requiredExtension, video_transform, video_width, video_x, video_y, str_doc_root);
        }

        void DoIwbTextareaProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string textarea_fill,
            string textarea_font_family, string textarea_font_size, string textarea_font_stretch,
            string textarea_font_style, string textarea_font_weight, string textarea_height,
            string textarea_id, string textarea_text_align, string textarea_text_decoration,
            string textarea_transform, string textarea_width, string textarea_x, string textarea_y, XElement xele)
        {
            Point ptranf = getTransform(textarea_transform);
            textPropertyX = ptranf.X;
            textPropertyY = ptranf.Y;

            textPropertyFontSize = CNativeWIN32.getPixelDouble(textarea_font_size);

            if (String.IsNullOrEmpty(textarea_fill))
            {
                textPropertyFontColor
                        = System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
            }
            else
            {
                textPropertyFontColor = CNativeWIN32.getRgb2Color(textarea_fill, "1");
            }

            if (xele.Elements().Count() == 0 && !string.IsNullOrEmpty(xele.Value))
            {
                Rect r = new Rect(textPropertyX, textPropertyY, 0, 0);

                Color color = textPropertyFontColor;

                double angle = getRotateAngle(textarea_transform);

                canvas.PenToText2(xele.Value, CNativeWIN32.ToDouble(textarea_font_size, 10),
                    textarea_font_family, r, color, "", textarea_font_style,
                    textarea_font_weight, "", angle, textPropertyX, textPropertyY, 0, 0);
            }
        }

        void DoIwbTextProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string text_fill, 
            string text_font_family, string text_font_size, string text_font_stretch, string text_font_style,
            string text_font_weight, string text_id, string text_transform, string text_x, string text_y, XElement xele)
        {
            Point ptranf = getTransform(text_transform);
            textPropertyX = CNativeWIN32.ToDouble(text_x, 0) + ptranf.X;
            textPropertyY = CNativeWIN32.ToDouble(text_y, 0) + ptranf.Y;



            textPropertyFontSize = CNativeWIN32.getPixelDouble(text_font_size);

            if (String.IsNullOrEmpty(text_fill))
            {
                textPropertyFontColor
                    = System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
            }
            else
            {
                textPropertyFontColor = CNativeWIN32.getRgb2Color(text_fill, "1");
            }

            if (xele.Elements().Count() == 0 && !string.IsNullOrEmpty(xele.Value))
            {
                Rect r = new Rect(textPropertyX, textPropertyY, 0, 0);


                Color color = textPropertyFontColor;

                double angle = getRotateAngle(text_transform);

                canvas.PenToText2(xele.Value, textPropertyFontSize, text_font_family, r,
                    color, "", text_font_style, text_font_weight, "", angle, textPropertyX, textPropertyY, 0, 0);

            }
        }

        void DoIwbRectProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string rect_fill,
            string rect_fill_opacity, string rect_height, string rect_id, string rect_stroke,
            string rect_stroke_dasharray, string rect_stroke_linecap, string rect_stroke_linejoin,
            string rect_stroke_opacity, string rect_stroke_width, string rect_transform, string rect_width,
            string rect_x, string rect_y)
        {
            if (string.IsNullOrEmpty(rect_id))
            {
                return;
            }

            if (rect_id.IndexOf("_BG_") > -1)
            {
                if (string.IsNullOrEmpty(rect_fill))
                {
                    rect_fill = "#ffffff";
                }


                Color c = rgb2Color(rect_fill, "1");
                canvas.Background = new SolidColorBrush(c);
            }
            else
            {
                Point ptranf = getTransform(rect_transform);

                double angle = getRotateAngle(rect_transform);


                StylusPointCollection spc = new StylusPointCollection();


                double rect_x_d = CNativeWIN32.ToDouble(rect_x, 0) + ptranf.X;
                double rect_y_d = CNativeWIN32.ToDouble(rect_y, 0) + ptranf.Y;
                double rect_w_d = CNativeWIN32.ToDouble(rect_width, 10) + rect_x_d;
                double rect_h_d = CNativeWIN32.ToDouble(rect_height, 10) + rect_y_d;


                spc.Add(new StylusPoint(rect_x_d, rect_y_d));
                spc.Add(new StylusPoint(rect_w_d, rect_y_d));
                spc.Add(new StylusPoint(rect_w_d, rect_h_d));
                spc.Add(new StylusPoint(rect_x_d, rect_h_d));
                spc.Add(new StylusPoint(rect_x_d, rect_y_d));

                Stroke str = new Stroke(spc);
                str.DrawingAttributes.Height = iwbToWidth(rect_stroke_width, 1);
                str.DrawingAttributes.Width = str.DrawingAttributes.Height;

 
                Color strokecolor = rgb2Color(rect_stroke, rect_stroke_opacity);


                str.DrawingAttributes.Color = strokecolor;


                canvas.Strokes.Add(str);

                if (!string.IsNullOrEmpty(rect_fill))
                {
                    Color fillcolor = rgb2Color(rect_fill, rect_fill_opacity);


                    PointCollection pc = new PointCollection();
                    pc.Add(new Point(rect_x_d, rect_y_d));
                    pc.Add(new Point(rect_w_d, rect_y_d));
                    pc.Add(new Point(rect_w_d, rect_h_d));
                    pc.Add(new Point(rect_x_d, rect_h_d));
                    pc.Add(new Point(rect_x_d, rect_y_d));




                    canvas.AddPolygon(pc, fillcolor,
                        CNativeWIN32.ToDouble(rect_fill_opacity,1), angle);
                }
            }
        }

        void DoIwbPolygonProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string polygon_fill,
            string polygon_fill_opacity, string polygon_id, string[] polygon_points, string polygon_stroke,
            string polygon_stroke_dasharray, string polygon_stroke_linecap, string polygon_stroke_linejoin,
            string polygon_stroke_opacity, string polygon_stroke_width, string polygon_transform)
        {
            Point poly_tranf = getTransform(polygon_transform);

            double angle = getRotateAngle(polygon_transform);

            double stroke_width = iwbToWidth(polygon_stroke_width, 0);
                    if (!string.IsNullOrEmpty(polygon_stroke_width) && stroke_width > 0)
                    {
                        Stroke stroke = null;
                        StylusPointCollection spc = null;
                        if (polygon_id.IndexOf("_NormalPenStroke_") > -1)
                        {
                            spc = stringArr2StylusPointCollection(polygon_points, ref poly_tranf, true);
                            stroke = new NormalPenStroke(spc);
                        }
                        else if (polygon_id.IndexOf("_PressureStroke_") > -1)
                        {
                            spc = stringArr2StylusPointCollection(polygon_points, ref poly_tranf, true);
                            stroke = new PressureStroke(spc);
                        }
                        else if (polygon_id.IndexOf("_HighlightPenStroke_") > -1)
                        {
                            spc = stringArr2StylusPointCollection(polygon_points, ref poly_tranf, true);
                            stroke = new HighlightPenStroke(spc);

                            polygon_stroke_opacity = "0.5";
                            stroke.DrawingAttributes.IsHighlighter = false;
                        }
                        else
                        {
                            spc = stringArr2StylusPointCollection(polygon_points, ref poly_tranf, true);
                            stroke = new Stroke(spc);
                        }

                        stroke.DrawingAttributes.Height = stroke_width;
                        if (stroke.DrawingAttributes.IsHighlighter)
                        {
                            stroke.DrawingAttributes.Width = stroke.DrawingAttributes.Height / 3;
                        }
                        else
                        {
                            stroke.DrawingAttributes.Width = stroke.DrawingAttributes.Height;
                        }
                        stroke.DrawingAttributes.Color = rgb2Color(polygon_stroke, polygon_stroke_opacity);

                        canvas.Strokes.Add(stroke);
                    }

                    if (polygon_fill != "none" && !string.IsNullOrEmpty(polygon_fill))
                    {
                        Color color = rgb2Color(polygon_fill, "1");

                        PointCollection poc = stringArr2PointCollection(polygon_points, ref poly_tranf, true);


                        canvas.AddPolygon(poc, color, CNativeWIN32.ToDouble(polygon_fill_opacity,1), angle);
                    }
        }

        System.Windows.Media.PointCollection stringArr2PointCollection(string[] polyline_points, ref Point transf, bool bClose)
        {
            System.Windows.Media.PointCollection ipc = new PointCollection();

            for (int i = 0; i < polyline_points.Length; i++)
            {
                string[] point = polyline_points[i].Split(',');
                if (point.Length > 1)
                {
                    Point pt = new Point(CNativeWIN32.ToDouble(point[0], 0) + transf.X, CNativeWIN32.ToDouble(point[1],0) + transf.Y);
                    ipc.Add(pt);
                }
            }
            if (bClose)
            {
                string[] point = polyline_points[0].Split(',');
                if (point.Length > 1)
                {
                    Point pt = new Point(CNativeWIN32.ToDouble(point[0], 0) + transf.X, CNativeWIN32.ToDouble(point[1],0) + transf.Y);
                    ipc.Add(pt);
                }
            }
            return ipc;
        }

        void DoIwbLineProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, 
            string line_id, string line_stroke, string line_stroke_dasharray, string line_stroke_linecap,
            string line_stroke_opacity, string line_stroke_width, string line_transform, string line_x1,
            string line_x2, string line_y1, string line_y2)
        {
            Stroke stroke=null;
            Point transf=getTransform(line_transform);

            if (line_id.IndexOf("_NormalPenStroke_") > -1)
            {
                StylusPointCollection spc = new StylusPointCollection();
                spc.Add(new StylusPoint(CNativeWIN32.ToDouble(line_x1, 0)+transf.X, CNativeWIN32.ToDouble(line_y1, 0) + transf.Y));
                spc.Add(new StylusPoint(CNativeWIN32.ToDouble(line_x2,0) + transf.X, CNativeWIN32.ToDouble(line_y2,0) + transf.Y));

                stroke= new NormalPenStroke(spc);
            }
            else if (line_id.IndexOf("_PressureStroke_") > -1)
            {
                StylusPointCollection spc = new StylusPointCollection();
                spc.Add(new StylusPoint(CNativeWIN32.ToDouble(line_x1, 0) + transf.X, CNativeWIN32.ToDouble(line_y1, 0) + transf.Y));
                spc.Add(new StylusPoint(CNativeWIN32.ToDouble(line_x2, 0) + transf.X, CNativeWIN32.ToDouble(line_y2, 0) + transf.Y));

                stroke = new PressureStroke(spc);
            }
            else if (line_id.IndexOf("_HighlightPenStroke_") > -1)
            {
                StylusPointCollection spc = new StylusPointCollection();
                spc.Add(new StylusPoint(CNativeWIN32.ToDouble(line_x1, 0) + transf.X, CNativeWIN32.ToDouble(line_y1, 0) + transf.Y));
                spc.Add(new StylusPoint(CNativeWIN32.ToDouble(line_x2, 0) + transf.X, CNativeWIN32.ToDouble(line_y2, 0) + transf.Y));

                stroke = new HighlightPenStroke(spc);
            }
            else
            {
                StylusPointCollection spc = new StylusPointCollection();
                spc.Add(new StylusPoint(CNativeWIN32.ToDouble(line_x1, 0) + transf.X, CNativeWIN32.ToDouble(line_y1, 0) + transf.Y));
                spc.Add(new StylusPoint(CNativeWIN32.ToDouble(line_x2, 0) + transf.X, CNativeWIN32.ToDouble(line_y2, 0) + transf.Y));

                stroke = new Stroke(spc);
            }


            canvas.Strokes.Add(stroke);
        }

        void DoIwbImageProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string image_id, 
            string image_fill_opacity, string image_height, string image_href, string image_requiredExtension,
            string image_transform, string image_width, string image_x, string image_y)
        {
            bool bIsFirstPage = false;
            if (image_id.IndexOf("_BG_") > -1) { bIsFirstPage = true; }

            Point ptranf = getTransform(image_transform);
            double angle = getRotateAngle(image_transform);
            double W = CNativeWIN32.ToDouble(image_width,bIsFirstPage?first_page_width:100);
            if (W > canvasWidth)
            {
                W = (double)canvasWidth;
                bIsFirstPage = true;
            }
            double SDW = 1.0;
            double SDH = 1.0;
            double dx = 0;
            double dy = 0;

            SDW = W;
            double H = CNativeWIN32.ToDouble(image_height, bIsFirstPage ? first_page_height : 100);

            if (!bIsFirstPage)
            {
                SDW *= PowerInkWindow.Instance.zoomView.ExtentWidth / (PowerInkWindow.Instance.inkPresenter.Width);
                H *= PowerInkWindow.Instance.zoomView.ExtentHeight / (PowerInkWindow.Instance.inkPresenter.Height);
            }
            dx = CNativeWIN32.ToDouble(image_x, 0)+ ptranf.X;
            dy = CNativeWIN32.ToDouble(image_y, 0)+ ptranf.Y;

            bool bStateicPage = false;
            if (SDW <= 100 || H <= 100)
            {
                bStateicPage = true;
            }
            PowerInkWindow.Instance.viewer_ImageAttachedEvent2(canvas
                    , image_href, angle, new Point(SDW, H), new Point(dx, dy), new Point(0, 0), new Point(1.0, 1.0)
                    , false, bIsFirstPage, bStateicPage, (-1 < image_href.IndexOf("_Fill_")), false);

        }

        double getRotateAngle(string image_transform)
        {
            double angle = 0.0;

            int iext = string.IsNullOrEmpty(image_transform) ? -1 : image_transform.IndexOf("rotate");
            if (iext > -1)
            {
                string image_angle = image_transform.Substring(iext + 6);
                iext = image_angle.IndexOf(")");
                image_angle = image_angle.Substring(0, iext).Replace("(", "").Replace(")", "");

                string[] image_angle2 = image_angle.Split(',');
                if (image_angle2.Length > 0)
                {
                    angle = CNativeWIN32.ToDouble(image_angle2[0],0);
                }
            }


            return angle;
        }

        Point getTransform(string image_transform)
        {
            Point p_ret = new Point(0, 0);

            int iext = string.IsNullOrEmpty(image_transform) ? -1 : image_transform.IndexOf("translate");
            if (iext > -1)
            {
                string image_angle = image_transform.Substring(iext + 9);
                iext = image_angle.IndexOf(")");
                image_angle = image_angle.Substring(0, iext).Replace("(", "").Replace(")", "");

                string[] image_angle2 = image_angle.Split(',');
                if (image_angle2.Length > 0)
                {
                    p_ret.X = CNativeWIN32.ToDouble(image_angle2[0],0);
                    p_ret.Y = image_angle2.Length > 1 ? CNativeWIN32.ToDouble(image_angle2[1],0) : 0;
                }
            }


            return p_ret;
        }

        void DoIwbGProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string g_fill, 
            string g_fill_opacity, string g_stroke, string g_stroke_dasharray, string g_stroke_linecap, 
            string g_stroke_linejoin, string g_stroke_opacity, string g_stroke_width, string g_transform)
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

        void DoIwbEllipseProcess(ref PageHolder CurSli, ref PowerInkCanvas canvas, string ellipse_cx, 
            string ellipse_cy, string ellipse_fill, string ellipse_fill_opacity, string ellipse_id,
            string ellipse_rx, string ellipse_ry, string ellipse_stroke, string ellipse_stroke_dasharray, 
            string ellipse_stroke_linecap, string ellipse_stroke_opacity, string ellipse_stroke_width,
            string ellipse_transform)
        {
            Stroke stroke = null;

            StylusPointCollection spc = new StylusPointCollection();
            Point transf = getTransform(ellipse_transform);
            double angle = getRotateAngle(ellipse_transform);

            double cx = CNativeWIN32.ToDouble(ellipse_cx, 0) + transf.X;
            double cy =CNativeWIN32.ToDouble(ellipse_cy, 0) + transf.Y;
            double rx = CNativeWIN32.ToDouble(ellipse_rx, 0);
            double ry = CNativeWIN32.ToDouble(ellipse_ry, 0);

            spc.Add(new StylusPoint(cx - rx, cy - ry));
            spc.Add(new StylusPoint(cx + rx, cy + ry));

            stroke = new Stroke(spc);

            stroke = PowerInkWindow.Instance.getGeoStroke_EllipseShapeBrush(ref stroke);

            canvas.Strokes.Add(stroke);


            if (!string.IsNullOrEmpty(ellipse_fill))
            {
                Color fillcolor = rgb2Color(ellipse_fill, ellipse_fill_opacity);
                PointCollection pc = GetPointCollectionByStroke(stroke);

                canvas.AddPolygon(pc, fillcolor, CNativeWIN32.ToDouble(ellipse_fill_opacity, 1), angle);
            }

        }

        PointCollection GetPointCollectionByStroke(Stroke strk)
        {
            PointCollection pc = new PointCollection();


            for (int j = 0, l = strk.StylusPoints.Count; j < l; j++)
            {
                StylusPoint sp = (StylusPoint)(strk.StylusPoints[j]);
                pc.Add(new Point(sp.X, sp.Y));

            }
            return pc;
        }

	}
}
