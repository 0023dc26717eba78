/*
 * Turns the elements of a whiteboard page file into pages and drawn objects on the owning
 * navigator. Walk goes through the current childList and matches each element by local name. It clears
 * that kind's fields, copies in the element's attributes, fills missing shape styles from navigator's
 * gg_* group values, and passes the result, with the current page holder and canvas by ref, to the
 * matching navigator.DoIwb* method. A page element saves the previous canvas as XAML and opens a new page
 * and canvas that later elements draw on, so element order decides which page a shape lands on.
 * After each element, its children are put in childList and the shared action delegate runs, while
 * IwbHrefPath turns href values into paths under iwb_dirfull.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Linq;
using Microsoft.Win32;
using PDFLibNet;
using PenTouchA03;
using PenTouchCommon;
using PowerInkLib;

namespace ValdeFen
{
	public partial class PageNavi2018 : UserControl, INotifyPropertyChanged, IPageNaviPopup, IContentsLibControl
	{
		private sealed partial class IwbWalker
		{
			/// <summary>
			/// Walks childList in document order. CurSli, canvas, pageIdx, pageCnt and sliList are
			/// fields, so the page opened by one element stays current for every element after it
			/// until the next page element, including elements reached through nested calls.
			/// </summary>
			public void Walk()
			{
				int count;
				string[] viewBoxValues;
				// Built once per call on first use and reused for every element. It reads the
				// action field when invoked, not when created, so it runs whatever action holds at
				// that moment.
				Action childAction = null;
				// The foreach reads the childList field only once, at the start, so pointing
				// childList at the children further down does not change which elements this loop
				// visits.
				foreach (XElement child in childList)
				{
					// Local names ignore the namespace, so prefixed and unprefixed elements are
					// handled alike. Names not listed below are skipped, but their children are
					// still visited.
					string localName = child.Name.LocalName;
					if (localName != null)
					{
						switch (localName)
						{
						case "a":
							// Each kind resets its fields before reading attributes because the
							// fields are shared across elements. Without the reset, an attribute
							// missing from this element would keep the value from the previous
							// element of the same kind.
							a_id = "";
							a_requiredExtensions = "";
							a_href = "";
							// Attributes are matched by local name, so xlink:href is read as href.
							// If two attributes share a local name, the later one wins.
							foreach (XAttribute attribute in child.Attributes())
							{
								// vname and vvalue are fields shared by every case and keep the
								// last attribute read.
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								string attrName = vname;
								if (attrName != null)
								{
									switch (attrName)
									{
									case "id":
										a_id = vvalue;
										break;
									// The name is matched exactly, with the plural form here and
									// the singular requiredExtension for image and video.
									case "requiredExtensions":
										a_requiredExtensions = vvalue;
										break;
									case "href":
										// The href is resolved against iwb_dirfull. A value that
										// leads outside that folder, or cannot be resolved,
										// arrives as an empty string.
										a_href = IwbHrefPath(vvalue);
										break;
									}
								}
							}
							// CurSli and canvas go by ref, so the builder may replace the current
							// page or canvas, and later elements will use the replacement.
							navigator.DoIwbAProcess(ref CurSli, ref canvas, a_id, a_requiredExtensions, a_href);
							break;
						case "circle":
							circle_id = "";
							circle_cx = "";
							circle_cy = "";
							circle_r = "";
							circle_fill = "";
							circle_fill_opacity = "";
							circle_stroke = "";
							circle_stroke_dasharray = "";
							circle_stroke_linecap = "";
							circle_stroke_opacity = "";
							circle_stroke_width = "";
							circle_transform = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									circle_id = vvalue;
									break;
								case "cx":
									circle_cx = vvalue;
									break;
								case "cy":
									circle_cy = vvalue;
									break;
								case "r":
									circle_r = vvalue;
									break;
								case "fill":
									circle_fill = vvalue;
									// An explicit none is removed, leaving an empty value that the
									// fallback below replaces with the group fill, navigator.gg_fill.
									circle_fill = circle_fill.Replace("none", "");
									break;
								case "fill-opacity":
									circle_fill_opacity = vvalue;
									break;
								case "stroke":
									circle_stroke = vvalue;
									break;
								case "stroke-dasharray":
									circle_stroke_dasharray = vvalue;
									break;
								case "stroke-linecap":
									circle_stroke_linecap = vvalue;
									break;
								case "stroke-opacity":
									circle_stroke_opacity = vvalue;
									break;
								case "stroke-width":
									circle_stroke_width = vvalue;
									break;
								case "transform":
									circle_transform = vvalue;
									break;
								}
							}
							// Each style the circle left empty takes the group value from navigator. For
							// example, a circle with only stroke="red" gets gg_fill,
							// gg_stroke_width and the other gg_* values, while its own stroke
							// stays red. Whatever navigator holds is passed on, even when it is empty or
							// null.
							if (string.IsNullOrEmpty(circle_fill))
							{
								circle_fill = navigator.gg_fill;
							}
							if (string.IsNullOrEmpty(circle_fill_opacity))
							{
								circle_fill_opacity = navigator.gg_fill_opacity;
							}
							if (string.IsNullOrEmpty(circle_stroke))
							{
								circle_stroke = navigator.gg_stroke;
							}
							if (string.IsNullOrEmpty(circle_stroke_dasharray))
							{
								circle_stroke_dasharray = navigator.gg_stroke_dasharray;
							}
							if (string.IsNullOrEmpty(circle_stroke_linecap))
							{
								circle_stroke_linecap = navigator.gg_stroke_linecap;
							}
							if (string.IsNullOrEmpty(circle_stroke_opacity))
							{
								circle_stroke_opacity = navigator.gg_stroke_opacity;
							}
							if (string.IsNullOrEmpty(circle_stroke_width))
							{
								circle_stroke_width = navigator.gg_stroke_width;
							}
							if (string.IsNullOrEmpty(circle_transform))
							{
								circle_transform = navigator.gg_transform;
							}
							navigator.DoIwbCircleProcess(ref CurSli, ref canvas, circle_cx, circle_cy, circle_fill, circle_fill_opacity, circle_id, circle_r, circle_stroke, circle_stroke_dasharray, circle_stroke_linecap, circle_stroke_opacity, circle_stroke_width, circle_transform);
							break;
						case "ellipse":
							ellipse_id = "";
							ellipse_cx = "";
							ellipse_cy = "";
							ellipse_rx = "";
							ellipse_ry = "";
							ellipse_fill = "";
							ellipse_fill_opacity = "";
							ellipse_stroke = "";
							ellipse_stroke_dasharray = "";
							ellipse_stroke_linecap = "";
							ellipse_stroke_opacity = "";
							ellipse_stroke_width = "";
							ellipse_transform = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									ellipse_id = vvalue;
									break;
								case "cx":
									ellipse_cx = vvalue;
									break;
								case "cy":
									ellipse_cy = vvalue;
									break;
								case "rx":
									ellipse_rx = vvalue;
									break;
								case "ry":
									ellipse_ry = vvalue;
									break;
								case "fill":
									ellipse_fill = vvalue;
									ellipse_fill = ellipse_fill.Replace("none", "");
									break;
								case "fill-opacity":
									ellipse_fill_opacity = vvalue;
									break;
								case "stroke":
									ellipse_stroke = vvalue;
									break;
								case "stroke-dasharray":
									ellipse_stroke_dasharray = vvalue;
									break;
								case "stroke-linecap":
									ellipse_stroke_linecap = vvalue;
									break;
								case "stroke-opacity":
									ellipse_stroke_opacity = vvalue;
									break;
								case "stroke-width":
									ellipse_stroke_width = vvalue;
									break;
								case "transform":
									ellipse_transform = vvalue;
									break;
								}
							}
							// Same fallback as the circle. rx, ry, cx and cy have no fallback and
							// stay empty when absent.
							if (string.IsNullOrEmpty(ellipse_fill))
							{
								ellipse_fill = navigator.gg_fill;
							}
							if (string.IsNullOrEmpty(ellipse_fill_opacity))
							{
								ellipse_fill_opacity = navigator.gg_fill_opacity;
							}
							if (string.IsNullOrEmpty(ellipse_stroke))
							{
								ellipse_stroke = navigator.gg_stroke;
							}
							if (string.IsNullOrEmpty(ellipse_stroke_dasharray))
							{
								ellipse_stroke_dasharray = navigator.gg_stroke_dasharray;
							}
							if (string.IsNullOrEmpty(ellipse_stroke_linecap))
							{
								ellipse_stroke_linecap = navigator.gg_stroke_linecap;
							}
							if (string.IsNullOrEmpty(ellipse_stroke_opacity))
							{
								ellipse_stroke_opacity = navigator.gg_stroke_opacity;
							}
							if (string.IsNullOrEmpty(ellipse_stroke_width))
							{
								ellipse_stroke_width = navigator.gg_stroke_width;
							}
							if (string.IsNullOrEmpty(ellipse_transform))
							{
								ellipse_transform = navigator.gg_transform;
							}
							navigator.DoIwbEllipseProcess(ref CurSli, ref canvas, ellipse_cx, ellipse_cy, ellipse_fill, ellipse_fill_opacity, ellipse_id, ellipse_rx, ellipse_ry, ellipse_stroke, ellipse_stroke_dasharray, ellipse_stroke_linecap, ellipse_stroke_opacity, ellipse_stroke_width, ellipse_transform);
							break;
						case "g":
							// Group attributes are only collected and handed to DoIwbGProcess.
							// Nothing here writes the gg_* fields that shapes fall back on. The
							// group's own children are visited after this call, like any other
							// element's.
							g_fill = "";
							g_fill_opacity = "";
							g_stroke = "";
							g_stroke_dasharray = "";
							g_stroke_linecap = "";
							g_stroke_linejoin = "";
							g_stroke_opacity = "";
							g_stroke_width = "";
							g_transform = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "fill":
									g_fill = vvalue;
									g_fill = g_fill.Replace("none", "");
									break;
								case "fill-opacity":
									g_fill_opacity = vvalue;
									break;
								case "stroke":
									g_stroke = vvalue;
									break;
								case "stroke-dasharray":
									g_stroke_dasharray = vvalue;
									break;
								case "stroke-linecap":
									g_stroke_linecap = vvalue;
									break;
								case "stroke-linejoin":
									// Linejoin is passed to the group builder, but no shape below
									// takes a linejoin fallback from the group.
									g_stroke_linejoin = vvalue;
									break;
								case "stroke-opacity":
									g_stroke_opacity = vvalue;
									break;
								case "stroke-width":
									g_stroke_width = vvalue;
									break;
								case "transform":
									g_transform = vvalue;
									break;
								}
							}
							navigator.DoIwbGProcess(ref CurSli, ref canvas, g_fill, g_fill_opacity, g_stroke, g_stroke_dasharray, g_stroke_linecap, g_stroke_linejoin, g_stroke_opacity, g_stroke_width, g_transform);
							break;
						case "image":
							// Images take no group style fallback, and their href becomes a path
							// under iwb_dirfull or an empty string.
							image_id = "";
							image_x = "";
							image_y = "";
							image_width = "";
							image_height = "";
							image_requiredExtension = "";
							image_transform = "";
							image_href = "";
							image_fill_opacity = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									image_id = vvalue;
									break;
								case "x":
									image_x = vvalue;
									break;
								case "y":
									image_y = vvalue;
									break;
								case "width":
									image_width = vvalue;
									break;
								case "height":
									image_height = vvalue;
									break;
								case "fill-opacity":
									image_fill_opacity = vvalue;
									break;
								case "requiredExtension":
									image_requiredExtension = vvalue;
									break;
								case "transform":
									image_transform = vvalue;
									break;
								case "href":
									image_href = IwbHrefPath(vvalue);
									break;
								}
							}
							navigator.DoIwbImageProcess(ref CurSli, ref canvas, image_id, image_fill_opacity, image_height, image_href, image_requiredExtension, image_transform, image_width, image_x, image_y);
							break;
						case "line":
							// Lines get no gg_* fallback either, so an unstyled line passes empty
							// stroke values to the builder.
							line_id = "";
							line_x1 = "";
							line_y1 = "";
							line_x2 = "";
							line_y2 = "";
							line_stroke = "";
							line_stroke_dasharray = "";
							line_stroke_linecap = "";
							line_stroke_opacity = "";
							line_stroke_width = "";
							line_transform = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									line_id = vvalue;
									break;
								case "x1":
									line_x1 = vvalue;
									break;
								case "y1":
									line_y1 = vvalue;
									break;
								case "x2":
									line_x2 = vvalue;
									break;
								case "y2":
									line_y2 = vvalue;
									break;
								case "stroke":
									line_stroke = vvalue;
									break;
								case "stroke-dasharray":
									line_stroke_dasharray = vvalue;
									break;
								case "stroke-linecap":
									line_stroke_linecap = vvalue;
									break;
								case "stroke-opacity":
									line_stroke_opacity = vvalue;
									break;
								case "stroke-width":
									line_stroke_width = vvalue;
									break;
								case "transform":
									line_transform = vvalue;
									break;
								}
							}
							navigator.DoIwbLineProcess(ref CurSli, ref canvas, line_id, line_stroke, line_stroke_dasharray, line_stroke_linecap, line_stroke_opacity, line_stroke_width, line_transform, line_x1, line_x2, line_y1, line_y2);
							break;
						case "page":
						{
							page_id = "";
							page_width = "";
							page_height = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								string attrName = vname;
								if (attrName != null)
								{
									switch (attrName)
									{
									case "id":
										page_id = vvalue;
										break;
									case "width":
										page_width = vvalue;
										break;
									case "height":
										page_height = vvalue;
										break;
									}
								}
							}
							// The first page element has no earlier canvas to save. Every later
							// one serializes the canvas of the page being left into its XamlCanvas
							// before CurSli is switched, so that page's drawn content is kept.
							if (pageCnt != 0)
							{
								CurSli.XamlCanvas = XamlWriter.Save(canvas);
							}
							pageCnt++;
							PageNavi2018 navi = navigator;
							// The new page goes in at the old pageIdx, and pageIdx moves one past
							// it. For example, with pageIdx 2 the empty page is added at 2 and
							// pageIdx becomes 3, so pageIdx - 1 below points at it.
							int addIndex = pageIdx;
							pageIdx = addIndex + 1;
							navi.AddEmplyPage(addIndex);
							count = ((WrapPanel)navigator.scrollview.Content).Children.Count;
							// If the panel has no child at index pageIdx - 1, pageIdx is clamped
							// to the child count so the last page is used. For example, pageIdx 4
							// with 3 children becomes 3, and Children[2] is taken.
							if (count <= pageIdx - 1)
							{
								pageIdx = count;
							}
							// The cast requires the child at this index of the scroll view's
							// WrapPanel to be a PageHolder.
							CurSli = (PageHolder)((WrapPanel)navigator.scrollview.Content).Children[pageIdx - 1];
							// Every page holder picked here is recorded in sliList in the order
							// the page elements appear.
							sliList.Add(CurSli);
							// A new canvas replaces whatever the page holder had. It is marked
							// modified, given a white background, and becomes the shared canvas
							// for the elements that follow.
							CurSli.canvas = new PowerInkCanvas();
							canvas = CurSli.canvas;
							canvas.IsModified = true;
							canvas.Background = Brushes.White;
							// A missing width or height falls back to navigator.canvasWidth and
							// navigator.canvasHeight, which an svg element earlier in the walk sets.
							if (string.IsNullOrEmpty(page_width))
							{
								canvas.Width = navigator.canvasWidth;
							}
							else
							{
								canvas.Width = CNativeWIN32.ToDouble(page_width);
							}
							if (string.IsNullOrEmpty(page_height))
							{
								canvas.Height = navigator.canvasHeight;
							}
							else
							{
								canvas.Height = CNativeWIN32.ToDouble(page_height);
							}
							// The canvas is never smaller than PowerInkWindow.SWidth() by
							// SHeight(). For example, if SWidth() returns 1280, a page width of
							// 800 becomes 1280 and a width of 2000 stays 2000.
							if (canvas.Width < PowerInkWindow.SWidth())
							{
								canvas.Width = PowerInkWindow.SWidth();
							}
							if (canvas.Height < PowerInkWindow.SHeight())
							{
								canvas.Height = PowerInkWindow.SHeight();
							}
							// Written for every page element, so after the walk these hold the
							// size of the last page created, not the first. The mouse handlers
							// that follow are attached to each new page holder.
							navigator.first_page_width = canvas.Width;
							navigator.first_page_height = canvas.Height;
							CurSli.MouseLeftButtonDown += navigator.sli_MouseLeftButtonDown;
							CurSli.MouseLeftButtonUp += navigator.sli_MouseLeftButtonUp;
							break;
						}
						case "polygon":
							polygon_id = "";
							// Points stay null when the attribute is absent. Otherwise the value
							// is split on single spaces, so "1,2 3,4" gives two entries, and
							// doubled spaces give empty entries.
							polygon_points = null;
							polygon_fill = "";
							polygon_fill_opacity = "";
							polygon_stroke = "";
							polygon_stroke_dasharray = "";
							polygon_stroke_linecap = "";
							polygon_stroke_linejoin = "";
							polygon_stroke_opacity = "";
							polygon_stroke_width = "";
							polygon_transform = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									polygon_id = vvalue;
									break;
								case "points":
									polygon_points = vvalue.Split(' ');
									break;
								case "fill":
									polygon_fill = vvalue;
									polygon_fill = polygon_fill.Replace("none", "");
									break;
								case "fill-opacity":
									polygon_fill_opacity = vvalue;
									break;
								case "stroke":
									polygon_stroke = vvalue;
									break;
								case "stroke-dasharray":
									polygon_stroke_dasharray = vvalue;
									break;
								case "stroke-linecap":
									polygon_stroke_linecap = vvalue;
									break;
								case "stroke-linejoin":
									polygon_stroke_linejoin = vvalue;
									break;
								case "stroke-opacity":
									polygon_stroke_opacity = vvalue;
									break;
								case "stroke-width":
									polygon_stroke_width = vvalue;
									break;
								case "transform":
									polygon_transform = vvalue;
									break;
								}
							}
							// Same group fallback as the circle, except linejoin, which is passed
							// on as found.
							if (string.IsNullOrEmpty(polygon_fill))
							{
								polygon_fill = navigator.gg_fill;
							}
							if (string.IsNullOrEmpty(polygon_fill_opacity))
							{
								polygon_fill_opacity = navigator.gg_fill_opacity;
							}
							if (string.IsNullOrEmpty(polygon_stroke))
							{
								polygon_stroke = navigator.gg_stroke;
							}
							if (string.IsNullOrEmpty(polygon_stroke_dasharray))
							{
								polygon_stroke_dasharray = navigator.gg_stroke_dasharray;
							}
							if (string.IsNullOrEmpty(polygon_stroke_linecap))
							{
								polygon_stroke_linecap = navigator.gg_stroke_linecap;
							}
							if (string.IsNullOrEmpty(polygon_stroke_opacity))
							{
								polygon_stroke_opacity = navigator.gg_stroke_opacity;
							}
							if (string.IsNullOrEmpty(polygon_stroke_width))
							{
								polygon_stroke_width = navigator.gg_stroke_width;
							}
							if (string.IsNullOrEmpty(polygon_transform))
							{
								polygon_transform = navigator.gg_transform;
							}
							navigator.DoIwbPolygonProcess(ref CurSli, ref canvas, polygon_fill, polygon_fill_opacity, polygon_id, polygon_points, polygon_stroke, polygon_stroke_dasharray, polygon_stroke_linecap, polygon_stroke_linejoin, polygon_stroke_opacity, polygon_stroke_width, polygon_transform);
							break;
						case "polyline":
							polyline_id = "";
							polyline_points = null;
							polyline_stroke = "";
							polyline_stroke_dasharray = "";
							polyline_stroke_linecap = "";
							polyline_stroke_linejoin = "";
							polyline_stroke_opacity = "";
							polyline_stroke_width = "";
							polyline_transform = "";
							polyline_pressures = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									polyline_id = vvalue;
									break;
								case "points":
									polyline_points = vvalue.Split(' ');
									break;
								case "stroke":
									polyline_stroke = vvalue;
									break;
								case "stroke-dasharray":
									polyline_stroke_dasharray = vvalue;
									break;
								case "stroke-linecap":
									polyline_stroke_linecap = vvalue;
									break;
								case "stroke-linejoin":
									polyline_stroke_linejoin = vvalue;
									break;
								case "stroke-opacity":
									polyline_stroke_opacity = vvalue;
									break;
								case "stroke-width":
									polyline_stroke_width = vvalue;
									break;
								case "transform":
									polyline_transform = vvalue;
									break;
								case "pressures":
									polyline_pressures = vvalue;
									break;
								}
							}
							// A polyline without points is not drawn. This break leaves only the
							// switch, so the element's children are still visited below.
							if (polyline_points == null)
							{
								break;
							}
							// Polylines fall back for stroke settings and transform only, since
							// they carry no fill.
							if (string.IsNullOrEmpty(polyline_stroke))
							{
								polyline_stroke = navigator.gg_stroke;
							}
							if (string.IsNullOrEmpty(polyline_stroke_dasharray))
							{
								polyline_stroke_dasharray = navigator.gg_stroke_dasharray;
							}
							if (string.IsNullOrEmpty(polyline_stroke_linecap))
							{
								polyline_stroke_linecap = navigator.gg_stroke_linecap;
							}
							if (string.IsNullOrEmpty(polyline_stroke_opacity))
							{
								polyline_stroke_opacity = navigator.gg_stroke_opacity;
							}
							if (string.IsNullOrEmpty(polyline_stroke_width))
							{
								polyline_stroke_width = navigator.gg_stroke_width;
							}
							if (string.IsNullOrEmpty(polyline_transform))
							{
								polyline_transform = navigator.gg_transform;
							}
							// Makes sure pressures is a string, empty when absent, before it goes
							// by ref to the builder, which may write back to it.
							if (string.IsNullOrEmpty(polyline_pressures))
							{
								polyline_pressures = "";
							}
							navigator.DoIwbPolylineProcess(ref CurSli, ref canvas, polyline_id, polyline_points, polyline_stroke, polyline_stroke_dasharray, polyline_stroke_linecap, polyline_stroke_linejoin, polyline_stroke_opacity, polyline_stroke_width, polyline_transform, ref polyline_pressures);
							break;
						case "rect":
							rect_id = "";
							rect_x = "";
							rect_y = "";
							rect_width = "";
							rect_height = "";
							rect_fill = "";
							rect_fill_opacity = "";
							rect_stroke = "";
							rect_stroke_dasharray = "";
							rect_stroke_linecap = "";
							rect_stroke_linejoin = "";
							rect_stroke_opacity = "";
							rect_stroke_width = "";
							rect_transform = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									rect_id = vvalue;
									break;
								case "x":
									rect_x = vvalue;
									break;
								case "y":
									rect_y = vvalue;
									break;
								case "width":
									rect_width = vvalue;
									break;
								case "height":
									rect_height = vvalue;
									break;
								case "fill":
									rect_fill = vvalue;
									rect_fill = rect_fill.Replace("none", "");
									break;
								case "fill-opacity":
									rect_fill_opacity = vvalue;
									break;
								case "stroke":
									rect_stroke = vvalue;
									break;
								case "stroke-dasharray":
									rect_stroke_dasharray = vvalue;
									break;
								case "stroke-linecap":
									rect_stroke_linecap = vvalue;
									break;
								case "stroke-linejoin":
									rect_stroke_linejoin = vvalue;
									break;
								case "stroke-opacity":
									rect_stroke_opacity = vvalue;
									break;
								case "stroke-width":
									rect_stroke_width = vvalue;
									break;
								case "transform":
									rect_transform = vvalue;
									break;
								}
							}
							// Same fallback as the polygon. Position and size have no fallback and
							// stay empty when absent.
							if (string.IsNullOrEmpty(rect_fill))
							{
								rect_fill = navigator.gg_fill;
							}
							if (string.IsNullOrEmpty(rect_fill_opacity))
							{
								rect_fill_opacity = navigator.gg_fill_opacity;
							}
							if (string.IsNullOrEmpty(rect_stroke))
							{
								rect_stroke = navigator.gg_stroke;
							}
							if (string.IsNullOrEmpty(rect_stroke_dasharray))
							{
								rect_stroke_dasharray = navigator.gg_stroke_dasharray;
							}
							if (string.IsNullOrEmpty(rect_stroke_linecap))
							{
								rect_stroke_linecap = navigator.gg_stroke_linecap;
							}
							if (string.IsNullOrEmpty(rect_stroke_opacity))
							{
								rect_stroke_opacity = navigator.gg_stroke_opacity;
							}
							if (string.IsNullOrEmpty(rect_stroke_width))
							{
								rect_stroke_width = navigator.gg_stroke_width;
							}
							if (string.IsNullOrEmpty(rect_transform))
							{
								rect_transform = navigator.gg_transform;
							}
							navigator.DoIwbRectProcess(ref CurSli, ref canvas, rect_fill, rect_fill_opacity, rect_height, rect_id, rect_stroke, rect_stroke_dasharray, rect_stroke_linecap, rect_stroke_linejoin, rect_stroke_opacity, rect_stroke_width, rect_transform, rect_width, rect_x, rect_y);
							break;
						// The svg element draws nothing. It only sets the default page size used
						// by later page elements that omit width or height.
						case "svg":
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								string attrName = vname;
								if (attrName != null)
								{
									switch (attrName)
									{
									// The attribute name is matched exactly as written here. Width
									// is the third value minus the first, and height the fourth
									// minus the second, both truncated to int. For example, "10 20
									// 1034 788" gives 1024 by 768. At least four values separated
									// by single spaces are required.
									case "viewBox":
									case "viewbox":
										viewBoxValues = vvalue.Split(' ');
										navigator.canvasWidth = (int)(CNativeWIN32.ToDouble(viewBoxValues[2]) - CNativeWIN32.ToDouble(viewBoxValues[0]));
										navigator.canvasHeight = (int)(CNativeWIN32.ToDouble(viewBoxValues[3]) - CNativeWIN32.ToDouble(viewBoxValues[1]));
										break;
									// Attributes are read in document order, so a width or height
									// after viewbox overrides the viewbox size, and one before it
									// is overridden.
									case "width":
										navigator.canvasWidth = (int)CNativeWIN32.ToDouble(vvalue);
										break;
									case "height":
										navigator.canvasHeight = (int)CNativeWIN32.ToDouble(vvalue);
										break;
									}
								}
							}
							break;
						case "tbreak":
							// Resets the running text state to the origin, size 12 and opaque
							// black, so text after a break does not inherit earlier position, size
							// or colour.
							navigator.textPropertyX = 0.0;
							navigator.textPropertyY = 0.0;
							navigator.textPropertyFontSize = 12.0;
							navigator.textPropertyFontColor = Color.FromArgb(byte.MaxValue, 0, 0, 0);
							break;
						case "text":
							// Text attributes take no group fallback. The element itself is passed
							// to the builder along with them.
							text_id = "";
							text_x = "";
							text_y = "";
							text_fill = "";
							text_font_family = "";
							text_font_size = "";
							text_font_stretch = "";
							text_font_style = "";
							text_font_weight = "";
							text_transform = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									text_id = vvalue;
									break;
								case "x":
									text_x = vvalue;
									break;
								case "y":
									text_y = vvalue;
									break;
								case "fill":
									text_fill = vvalue;
									text_fill = text_fill.Replace("none", "");
									break;
								case "font-family":
									text_font_family = vvalue;
									break;
								case "font-size":
									text_font_size = vvalue;
									break;
								case "font-stretch":
									text_font_stretch = vvalue;
									break;
								case "font-style":
									text_font_style = vvalue;
									break;
								case "font-weight":
									text_font_weight = vvalue;
									break;
								case "transform":
									text_transform = vvalue;
									break;
								}
							}
							navigator.DoIwbTextProcess(ref CurSli, ref canvas, text_fill, text_font_family, text_font_size, text_font_stretch, text_font_style, text_font_weight, text_id, text_transform, text_x, text_y, child);
							break;
						case "textarea":
							textarea_id = "";
							textarea_x = "";
							textarea_y = "";
							textarea_width = "";
							textarea_height = "";
							textarea_fill = "";
							textarea_font_family = "";
							textarea_font_size = "";
							textarea_font_stretch = "";
							textarea_font_style = "";
							textarea_font_weight = "";
							textarea_text_align = "";
							textarea_text_decoration = "";
							textarea_transform = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									textarea_id = vvalue;
									break;
								case "x":
									textarea_x = vvalue;
									break;
								case "y":
									textarea_y = vvalue;
									break;
								case "width":
									textarea_width = vvalue;
									break;
								case "height":
									textarea_height = vvalue;
									break;
								case "fill":
									textarea_fill = vvalue;
									textarea_fill = textarea_fill.Replace("none", "");
									break;
								case "font-family":
									textarea_font_family = vvalue;
									break;
								case "font-size":
									textarea_font_size = vvalue;
									break;
								case "font-stretch":
									textarea_font_stretch = vvalue;
									break;
								case "font-style":
									textarea_font_style = vvalue;
									break;
								case "font-weight":
									textarea_font_weight = vvalue;
									break;
								case "text-align":
									textarea_text_align = vvalue;
									break;
								case "text-decoration":
									textarea_text_decoration = vvalue;
									break;
								case "transform":
									textarea_transform = vvalue;
									break;
								}
							}
							navigator.DoIwbTextareaProcess(ref CurSli, ref canvas, textarea_fill, textarea_font_family, textarea_font_size, textarea_font_stretch, textarea_font_style, textarea_font_weight, textarea_height, textarea_id, textarea_text_align, textarea_text_decoration, textarea_transform, textarea_width, textarea_x, textarea_y, child);
							break;
						case "tspan":
							// Unlike text, tspan also reads text-align and text-decoration. Its x
							// and y stay empty when absent.
							tspan_id = "";
							tspan_fill = "";
							tspan_font_family = "";
							tspan_font_size = "";
							tspan_font_stretch = "";
							tspan_font_style = "";
							tspan_font_weight = "";
							tspan_text_align = "";
							tspan_text_decoration = "";
							tspan_transform = "";
							tspan_x = "";
							tspan_y = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									tspan_id = vvalue;
									break;
								case "fill":
									tspan_fill = vvalue;
									tspan_fill = tspan_fill.Replace("none", "");
									break;
								case "font-family":
									tspan_font_family = vvalue;
									break;
								case "font-size":
									tspan_font_size = vvalue;
									break;
								case "font-stretch":
									tspan_font_stretch = vvalue;
									break;
								case "font-style":
									tspan_font_style = vvalue;
									break;
								case "font-weight":
									tspan_font_weight = vvalue;
									break;
								case "text-align":
									tspan_text_align = vvalue;
									break;
								case "text-decoration":
									tspan_text_decoration = vvalue;
									break;
								case "transform":
									tspan_transform = vvalue;
									break;
								case "x":
									tspan_x = vvalue;
									break;
								case "y":
									tspan_y = vvalue;
									break;
								}
							}
							navigator.DoIwbTspanProcess(ref CurSli, ref canvas, tspan_fill, tspan_font_family, tspan_font_size, tspan_font_stretch, tspan_font_style, tspan_font_weight, tspan_id, tspan_text_align, tspan_text_decoration, tspan_transform, child, tspan_x, tspan_y);
							break;
						case "video":
							// Video is the only kind that also receives iwb_dirfull itself, beside
							// the href already resolved against it.
							video_id = "";
							video_x = "";
							video_y = "";
							video_width = "";
							video_height = "";
							video_requiredExtension = "";
							video_transform = "";
							video_href = "";
							foreach (XAttribute attribute in child.Attributes())
							{
								vname = attribute.Name.LocalName;
								vvalue = attribute.Value;
								switch (vname)
								{
								case "id":
									video_id = vvalue;
									break;
								case "x":
									video_x = vvalue;
									break;
								case "y":
									video_y = vvalue;
									break;
								case "width":
									video_width = vvalue;
									break;
								case "height":
									video_height = vvalue;
									break;
								case "requiredExtension":
									video_requiredExtension = vvalue;
									break;
								case "transform":
									video_transform = vvalue;
									break;
								case "href":
									video_href = IwbHrefPath(vvalue);
									break;
								}
							}
							navigator.DoIwbVidesProcess(ref CurSli, ref canvas, video_height, video_href, video_id, video_requiredExtension, video_transform, video_width, video_x, video_y, iwb_dirfull);
							break;
						}
					}
					// The shared childList now names this element's children for action. When
					// action returns, childList holds whatever the nested walk left, which this
					// loop no longer reads.
					childList = child.Elements();
					if (childAction == null)
					{
						childAction = delegate
						{
							action();
						};
					}
					// innerAction is a field, so the delegate stays stored after this call ends.
					innerAction = childAction;
					innerAction();
				}
			}

			/// <summary>
			/// Joins iwb_dirfull, Utils.SEPA and the href, with each / swapped for Utils.SEPA. The
			/// joined path is returned only when its full form lies under iwb_dirfull. Every other
			/// case, including an exception thrown by GetFullPath, yields an empty string.
			/// </summary>
			internal string IwbHrefPath(string value)
			{
				string path = iwb_dirfull + Utils.SEPA + value.Replace("/", Utils.SEPA);
				try
				{
					// An empty iwb_dirfull is checked against the full form of Utils.SEPA alone.
					string baseDir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(iwb_dirfull) ? Utils.SEPA : iwb_dirfull);
					// The trailing separator stops a sibling folder whose name merely begins with
					// the base name from passing the prefix test. For example, base C:\pages does
					// not accept C:\pages2\a.png.
					if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
					{
						baseDir += System.IO.Path.DirectorySeparatorChar;
					}
					string fullPath = System.IO.Path.GetFullPath(path);
					// The comparison ignores case, and an href such as ../x.png resolves above the
					// base and fails. The joined path is returned as built, not its normalized
					// full form.
					if (fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
					{
						return path;
					}
				}
				catch (Exception)
				{
				}
				return "";
			}
		}
	}
}
