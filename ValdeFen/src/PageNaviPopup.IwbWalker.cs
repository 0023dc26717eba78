/*
 * Turns a sequence of XML elements into pages and drawings through Walk. Each element is matched
 * by local name and its attributes go into per-type instance fields. Unset styles of circles,
 * ellipses, polygons, polylines and rects take navigator.gg_* values. A navigator.DoIwb*Process
 * method then draws the element onto the current CurSli and canvas. A page element serializes the
 * canvas being left, adds a page through navigator and gives it a fresh, sized PowerInkCanvas,
 * while svg only sets the default page size. After each element, childList becomes that element's
 * children and this.action runs through innerAction before the next sibling is read.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Markup;

using InkRecognitionModule;
using System.Windows.Documents.Serialization;
using System.Windows.Xps.Serialization;

using System.Drawing.Printing;
using System.Windows.Ink;
using PresentationBoardModes;
using System.Xml.Linq;
using Microsoft.Win32;
using PowerPointLib;
using System.Printing;
using System.Printing.Interop;
using System.Windows.Xps.Packaging;

namespace ValdeFen
{
    public partial class PageNaviPopup : UserControl, INotifyPropertyChanged, IPageNaviPopup
    {
        private sealed partial class IwbWalker
        {
            /// <summary>
            /// Reads each element in childList in document order, starting pages and drawing onto
            /// the current canvas, then passes each element's children to this.action. CurSli,
            /// canvas, pageIdx and the per-type attribute fields live on the instance, so their
            /// values carry from one element to the next.
            /// </summary>
            public void Walk()
            {
                // m and t are scratch values used by the page and svg cases.
                int m;
                string[] t;
                // Built at most once per Walk call, on the first element read, because every case
                // reaches the code after the switch. An empty childList leaves it null and never
                // touches innerAction, so Walk then neither draws nor changes CurSli, canvas,
                // pageIdx or innerAction.
                System.Action callback = null;
                // childList is read once here for its enumerator, and unless this.action reassigns
                // it, it holds the children of the last element read when the loop ends. There is
                // no try or catch, so an exception from any DoIwb*Process call ends the walk at
                // that element, and fields already changed, such as CurSli, canvas and pageIdx,
                // keep their new values.
                foreach (var action in childList)
                {
                    // Elements are matched by local name alone, whatever their namespace. An
                    // unrecognised name draws nothing, but its children are still read below.
                    switch (action.Name.LocalName)
                    {
                        // Link element. If no page element has come before it in this walk, CurSli
                        // and canvas are whatever the instance held when Walk started, and the
                        // call works on those.
                        case "a":
                            {
                                // These are instance fields shared by all elements of a type. Each
                                // element resets its own set first, otherwise an attribute missing
                                // here would keep the previous element's value.
                                a_id = "";
                                a_requiredExtensions = "";
                                a_href = "";
                                // Attributes are visited in document order and each match
                                // overwrites its field, so when two attributes share a local name
                                // the later one wins. Example: href="a.png" followed by
                                // xlink:href="b.png" leaves a_href resolved from b.png.
                                foreach (var attribute in action.Attributes())
                                {
                                    // LocalName drops any namespace prefix, so xlink:href is
                                    // matched as href.
                                    vname = attribute.Name.LocalName;
                                    // vname and vvalue are instance fields, not locals, but each
                                    // element's loop sets them before reading them, so earlier
                                    // values never leak in. XAttribute.Value is never null, so an
                                    // attribute written as empty gives the empty string, which the
                                    // shape fallbacks below treat the same as an absent attribute.
                                    vvalue = attribute.Value;
                                    // Attributes with any other local name are skipped without
                                    // error. No case reads a style attribute, so an inline style
                                    // such as style="fill:red" has no effect on any element in
                                    // this method.
                                    switch (vname)
                                    {
                                        case "id":
                                            a_id = vvalue;
                                            break;
                                        case "requiredExtensions":
                                            a_requiredExtensions = vvalue;
                                            break;
                                        // An empty href still yields iwb_dirfull plus one
                                        // separator, never an empty path. A leading slash is kept
                                        // and converted, so "/x.png" with SEPA "\" becomes
                                        // iwb_dirfull followed by two backslashes and x.png.
                                        // Backslashes already in the value are left as they are.
                                        case "href":
                                            // The link is resolved against iwb_dirfull, with every
                                            // forward slash replaced by Utils.SEPA. Example: with
                                            // SEPA "\", "images/a.png" becomes iwb_dirfull +
                                            // "\images\a.png".
                                            a_href = iwb_dirfull + Utils.SEPA + vvalue.Replace("/", Utils.SEPA);
                                            break;
                                    }
                                }

                                // No style values from navigator.gg_* apply to this element.
                                navigator.DoIwbAProcess(ref CurSli, ref canvas, a_id, a_requiredExtensions, a_href);
                            }
                            break;
                        // Circle element. All twelve fields are strings handed on unparsed, so cx,
                        // cy and r reach DoIwbCircleProcess exactly as written. A circle reads no
                        // stroke-linejoin, unlike polygon, polyline and rect.
                        case "circle":
                            {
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
                                foreach (var attribute in action.Attributes())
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
                                            // Replace turns "none" into an empty string, the same
                                            // value an absent fill has, so the check below treats
                                            // it as unset. Replace removes the substring anywhere
                                            // in the value, not only when it is the whole value.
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
                                // Any style still empty after the attribute loop takes the
                                // matching navigator.gg_* value, and transform falls back the same way.
                                // The empty string, not null, marks a value as unset, since every
                                // field was reset to "" above.
                                if (circle_fill.Equals(""))
                                    circle_fill = navigator.gg_fill;
                                // The gg_* values are read when this element is handled, so a
                                // change to them made by an earlier call on navigator reaches this
                                // and every later shape. Example: a circle with fill="red" and no
                                // stroke-width passes "red" and navigator.gg_stroke_width. If a
                                // gg_* value is itself empty, the field stays empty.
                                if (circle_fill_opacity.Equals(""))
                                    circle_fill_opacity = navigator.gg_fill_opacity;
                                if (circle_stroke.Equals(""))
                                    circle_stroke = navigator.gg_stroke;
                                if (circle_stroke_dasharray.Equals(""))
                                    circle_stroke_dasharray = navigator.gg_stroke_dasharray;
                                if (circle_stroke_linecap.Equals(""))
                                    circle_stroke_linecap = navigator.gg_stroke_linecap;
                                if (circle_stroke_opacity.Equals(""))
                                    circle_stroke_opacity = navigator.gg_stroke_opacity;
                                if (circle_stroke_width.Equals(""))
                                    circle_stroke_width = navigator.gg_stroke_width;
                                // A transform of the element's own replaces navigator.gg_transform
                                // entirely. The two are never combined here, so one holds or the
                                // other does.
                                if (circle_transform.Equals(""))
                                    circle_transform = navigator.gg_transform;

                                // With ref the callee may replace CurSli and canvas, and later
                                // elements use whatever values it leaves.
                                navigator.DoIwbCircleProcess(ref CurSli, ref canvas, circle_cx, circle_cy, circle_fill, circle_fill_opacity, circle_id, circle_r, circle_stroke, circle_stroke_dasharray, circle_stroke_linecap, circle_stroke_opacity, circle_stroke_width, circle_transform);
                            }
                            break;
                        // Ellipse element, read like the circle with rx and ry in place of r. A
                        // missing rx or ry reaches DoIwbEllipseProcess as an empty string, since
                        // no fallback covers the geometry.
                        case "ellipse":
                            {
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
                                foreach (var attribute in action.Attributes())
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
                                // Same fallback to navigator.gg_* as for the circle.
                                if (ellipse_fill.Equals(""))
                                    ellipse_fill = navigator.gg_fill;
                                if (ellipse_fill_opacity.Equals(""))
                                    ellipse_fill_opacity = navigator.gg_fill_opacity;
                                if (ellipse_stroke.Equals(""))
                                    ellipse_stroke = navigator.gg_stroke;
                                if (ellipse_stroke_dasharray.Equals(""))
                                    ellipse_stroke_dasharray = navigator.gg_stroke_dasharray;
                                if (ellipse_stroke_linecap.Equals(""))
                                    ellipse_stroke_linecap = navigator.gg_stroke_linecap;
                                if (ellipse_stroke_opacity.Equals(""))
                                    ellipse_stroke_opacity = navigator.gg_stroke_opacity;
                                if (ellipse_stroke_width.Equals(""))
                                    ellipse_stroke_width = navigator.gg_stroke_width;
                                if (ellipse_transform.Equals(""))
                                    ellipse_transform = navigator.gg_transform;

                                // After canvas, the arguments follow the alphabetical order of the
                                // field names rather than the order they were read, so id sits
                                // between fill_opacity and rx. Every argument is a string, so two
                                // swapped positions still compile. Any change to a callee's
                                // parameters must be matched here by position, and the same holds
                                // for every other DoIwb*Process call.
                                navigator.DoIwbEllipseProcess(ref CurSli, ref canvas, ellipse_cx, ellipse_cy, ellipse_fill, ellipse_fill_opacity, ellipse_id, ellipse_rx, ellipse_ry, ellipse_stroke, ellipse_stroke_dasharray, ellipse_stroke_linecap, ellipse_stroke_opacity, ellipse_stroke_width, ellipse_transform);
                            }
                            break;
                        // Group element. Its own call runs before its children are read by the
                        // code after the switch, so anything DoIwbGProcess stores on navigator is
                        // already in place while those children are drawn.
                        case "g":
                            {
                                // Group values are passed on as read, with no fallback from
                                // navigator.gg_*. A fill of "none" is emptied here just as it is for
                                // shapes.
                                g_fill = "";
                                g_fill_opacity = "";
                                g_stroke = "";
                                g_stroke_dasharray = "";
                                g_stroke_linecap = "";
                                g_stroke_linejoin = "";
                                g_stroke_opacity = "";
                                g_stroke_width = "";
                                g_transform = "";
                                // A group reads no id, x or y. Only the nine style and transform
                                // attributes below are kept.
                                foreach (var attribute in action.Attributes())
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

                                // Unlike the shapes, the group's empty values are passed through
                                // as they are, so the callee, not this method, decides what an
                                // empty string means for a group.
                                navigator.DoIwbGProcess(ref CurSli, ref canvas, g_fill, g_fill_opacity, g_stroke, g_stroke_dasharray, g_stroke_linecap, g_stroke_linejoin, g_stroke_opacity, g_stroke_width, g_transform);
                            }
                            break;
                        // Image element. Unlike the link element it reads x, y, width and height,
                        // and its href is resolved against iwb_dirfull in the same way.
                        case "image":
                            {
                                // The image takes no style fallback. Attributes that are absent
                                // reach DoIwbImageProcess as empty strings.
                                image_id = "";
                                image_x = "";
                                image_y = "";
                                image_width = "";
                                image_height = "";
                                image_requiredExtension = "";
                                image_transform = "";
                                image_href = "";
                                image_fill_opacity = "";
                                // An image's width and height stay empty strings when absent.
                                // Nothing here derives them from the referenced file.
                                foreach (var attribute in action.Attributes())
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
                                        // This is matched as "requiredExtension", singular, while
                                        // the a element matches "requiredExtensions".
                                        case "requiredExtension":
                                            image_requiredExtension = vvalue;
                                            break;
                                        case "transform":
                                            image_transform = vvalue;
                                            break;
                                        case "href":
                                            // The value is used as written apart from the slash
                                            // replacement, with no URL decoding. With SEPA "\",
                                            // "media/pic%20one.png" becomes iwb_dirfull followed
                                            // by "\media\pic%20one.png", with the percent sequence
                                            // left literal.
                                            image_href = iwb_dirfull + Utils.SEPA + vvalue.Replace("/", Utils.SEPA);
                                            break;
                                    }
                                }

                                // id comes first here and the rest follow in alphabetical order,
                                // so fill_opacity precedes height and href, and x and y come last.
                                navigator.DoIwbImageProcess(ref CurSli, ref canvas, image_id, image_fill_opacity, image_height, image_href, image_requiredExtension, image_transform, image_width, image_x, image_y);
                            }
                            break;
                        case "line":
                            {
                                // The line takes no fill and no fallback from navigator.gg_*. Stroke
                                // values that are absent reach DoIwbLineProcess as empty strings.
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
                                // Coordinates are kept as written. Nothing here checks that x1,
                                // y1, x2 and y2 are present or numeric before the call.
                                foreach (var attribute in action.Attributes())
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

                                // The coordinates go in alphabetical order, x1, x2, y1, y2, not
                                // start point then end point. Passing them as x1, y1, x2, y2 would
                                // still compile and swap x2 with y1.
                                navigator.DoIwbLineProcess(ref CurSli, ref canvas, line_id, line_stroke, line_stroke_dasharray, line_stroke_linecap, line_stroke_opacity, line_stroke_width, line_transform, line_x1, line_x2, line_y1, line_y2);
                            }
                            break;
                        // Page element. It ends the current page, if there is one, and makes the
                        // next page holder and its canvas current for every element read after it.
                        case "page":
                            {
                                page_id = "";
                                page_width = "";
                                page_height = "";
                                // Only id, width and height are read from a page. Any other
                                // attribute on it is ignored.
                                foreach (var attribute in action.Attributes())
                                {
                                    vname = attribute.Name.LocalName;
                                    vvalue = attribute.Value;
                                    switch (vname)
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
                                // save previous page Xaml
                                if (pageCnt != 0)
                                {
                                    // This must run before CurSli and canvas are replaced below,
                                    // because it stores the canvas being left as XAML on its own
                                    // page. pageCnt is 0 only before the first page, when there is
                                    // no earlier canvas to save.
                                    CurSli.XamlCanvas = XamlWriter.Save(canvas);
                                }

                                // Create next page
                                pageCnt++;
                                // The current pageIdx is passed and then incremented, so
                                // afterwards pageIdx - 1 is the index intended for the new page.
                                navigator.AddEmplyPage(pageIdx++);
                                // m is taken after AddEmplyPage, so it counts the holders present
                                // after that call. Both casts throw InvalidCastException if
                                // scrollview.Content is not a WrapPanel or the chosen child is not
                                // a PageHolder.
                                m = ((WrapPanel)navigator.scrollview.Content).Children.Count;
                                // Clamps pageIdx to the number of pages present so that
                                // Children[pageIdx - 1] stays in range. Example: pageIdx 5 with 3
                                // children becomes 3, and the third child becomes the current
                                // page.
                                if (m <= (pageIdx - 1)) pageIdx = m;
                                // Example without the clamp: pageIdx 2 is passed to AddEmplyPage
                                // and becomes 3. With 4 children, 4 <= 2 is false, so Children[2],
                                // the third holder, becomes CurSli. pageIdx is an instance field,
                                // so the next page element starts from 3.
                                CurSli = (PageHolder)((WrapPanel)navigator.scrollview.Content).Children[pageIdx - 1];
                                // sliList receives each selected holder in the order its page
                                // element is read.
                                sliList.Add(CurSli);

                                // Each page element gets a fresh canvas, and every element read
                                // after it draws there until the next page element.
                                CurSli.canvas = new PowerInkCanvas();
                                // The canvas field is pointed at the holder's new canvas, so the
                                // following DoIwb*Process calls, which take canvas by ref, draw on
                                // this page. Any earlier canvas object the holder referenced is
                                // replaced, not cleared.
                                canvas = CurSli.canvas;
                                canvas.IsModified = true;
                                // The white background is set before any element draws on this
                                // canvas, so shapes from later elements are drawn over it.
                                canvas.Background = Brushes.White;

                                // Set page size
                                if (String.IsNullOrEmpty(page_width))
                                {
                                    // A page without a width uses navigator.canvasWidth, which the svg
                                    // element sets from its width or viewbox. Height follows the
                                    // same rule below.
                                    canvas.Width = navigator.canvasWidth;
                                }
                                else
                                {
                                    // The converted value is used without truncation, unlike the
                                    // svg sizes, which are cast to int. Example: a width of
                                    // "1024.5" stays 1024.5 on a page but becomes 1024 when set on
                                    // svg.
                                    canvas.Width = CNativeWIN32.ToDouble(page_width);
                                }
                                // Only a missing or empty height falls back to
                                // navigator.canvasHeight. A height that converts to 0 is kept at
                                // first and then raised to SHeight() by the minimum-size step
                                // below.
                                if (String.IsNullOrEmpty(page_height))
                                {
                                    canvas.Height = navigator.canvasHeight;
                                }
                                else
                                {
                                    canvas.Height = CNativeWIN32.ToDouble(page_height);
                                }
                                // A page is never smaller than SWidth() by SHeight(). Example: a
                                // page 800 wide with SWidth() 1920 becomes 1920 wide, while a page
                                // 2500 wide stays 2500.
                                if (canvas.Width < PowerInkWindow.SWidth())
                                {
                                    canvas.Width = PowerInkWindow.SWidth();
                                }
                                if (canvas.Height < PowerInkWindow.SHeight())
                                {
                                    canvas.Height = PowerInkWindow.SHeight();
                                }

                                // These are written for every page element, so they hold the size
                                // of the most recently created page, after the minimum-size step.
                                navigator.first_page_width = canvas.Width;
                                navigator.first_page_height = canvas.Height;

                                CurSli.MouseLeftButtonDown += navigator.sli_MouseLeftButtonDown;
                                CurSli.MouseLeftButtonUp += navigator.sli_MouseLeftButtonUp;
                            }
                            break;
                        // Polygon element, read like the circle with a points list in place of
                        // centre and radius, plus stroke-linejoin.
                        case "polygon":
                            {
                                polygon_id = "";
                                // points stays null when the attribute is absent. Unlike the
                                // polyline, the polygon is passed on in that case too.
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
                                foreach (var attribute in action.Attributes())
                                {
                                    vname = attribute.Name.LocalName;
                                    vvalue = attribute.Value;
                                    switch (vname)
                                    {
                                        case "id":
                                            polygon_id = vvalue;
                                            break;
                                        case "points":
                                            // Splits on single spaces: "1,2 3,4" gives {"1,2",
                                            // "3,4"}, and repeated or trailing spaces produce
                                            // empty entries.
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
                                // Same fallback as the circle. stroke-linejoin is passed on as
                                // read.
                                if (polygon_fill.Equals(""))
                                    polygon_fill = navigator.gg_fill;
                                if (polygon_fill_opacity.Equals(""))
                                    polygon_fill_opacity = navigator.gg_fill_opacity;
                                if (polygon_stroke.Equals(""))
                                    polygon_stroke = navigator.gg_stroke;
                                if (polygon_stroke_dasharray.Equals(""))
                                    polygon_stroke_dasharray = navigator.gg_stroke_dasharray;
                                if (polygon_stroke_linecap.Equals(""))
                                    polygon_stroke_linecap = navigator.gg_stroke_linecap;
                                if (polygon_stroke_opacity.Equals(""))
                                    polygon_stroke_opacity = navigator.gg_stroke_opacity;
                                if (polygon_stroke_width.Equals(""))
                                    polygon_stroke_width = navigator.gg_stroke_width;
                                if (polygon_transform.Equals(""))
                                    polygon_transform = navigator.gg_transform;

                                // polygon_points is the only argument of any drawing call in this
                                // method that can be null. It is null whenever the polygon has no
                                // points attribute.
                                navigator.DoIwbPolygonProcess(ref CurSli, ref canvas, polygon_fill, polygon_fill_opacity, polygon_id, polygon_points, polygon_stroke, polygon_stroke_dasharray, polygon_stroke_linecap, polygon_stroke_linejoin, polygon_stroke_opacity, polygon_stroke_width, polygon_transform);
                            }
                            break;
                        // Polyline element. It has no fill and an extra pressures attribute, and
                        // it is the only case that can stop before its drawing call.
                        case "polyline":
                            {
                                polyline_id = "";
                                // null marks a missing points attribute and is tested after the
                                // loop.
                                polyline_points = null;

                                polyline_stroke = "";
                                polyline_stroke_dasharray = "";
                                polyline_stroke_linecap = "";
                                polyline_stroke_linejoin = "";
                                polyline_stroke_opacity = "";
                                polyline_stroke_width = "";
                                polyline_transform = "";
                                // pressures is kept as one string, not split the way points is.
                                polyline_pressures = "";
                                foreach (var attribute in action.Attributes())
                                {
                                    vname = attribute.Name.LocalName;
                                    vvalue = attribute.Value;
                                    switch (vname)
                                    {
                                        case "id":
                                            polyline_id = vvalue;
                                            break;
                                        case "points":
                                            // Split as for polygon. An empty points attribute
                                            // gives an array with one empty entry, not null, so
                                            // the null test below lets that polyline through to
                                            // its call.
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
                                // This break leaves only the switch. A polyline without points is
                                // not drawn, but its children are still read below.
                                if (polyline_points == null)
                                    break;
                                // The fallback covers stroke values and transform only. A polyline
                                // reads no fill attribute.
                                if (polyline_stroke.Equals(""))
                                    polyline_stroke = navigator.gg_stroke;
                                if (polyline_stroke_dasharray.Equals(""))
                                    polyline_stroke_dasharray = navigator.gg_stroke_dasharray;
                                if (polyline_stroke_linecap.Equals(""))
                                    polyline_stroke_linecap = navigator.gg_stroke_linecap;
                                if (polyline_stroke_opacity.Equals(""))
                                    polyline_stroke_opacity = navigator.gg_stroke_opacity;
                                if (polyline_stroke_width.Equals(""))
                                    polyline_stroke_width = navigator.gg_stroke_width;
                                if (polyline_transform.Equals(""))
                                    polyline_transform = navigator.gg_transform;
                                if (polyline_pressures.Equals(""))
                                    polyline_pressures = "";

                                // pressures is passed by ref, so the callee may replace it.
                                navigator.DoIwbPolylineProcess(ref CurSli, ref canvas, polyline_id, polyline_points, polyline_stroke, polyline_stroke_dasharray, polyline_stroke_linecap, polyline_stroke_linejoin, polyline_stroke_opacity, polyline_stroke_width, polyline_transform, ref polyline_pressures);
                            }
                            break;
                        // Rect element. x, y, width and height are passed unparsed, and rx and ry
                        // are not read here.
                        case "rect":
                            {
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
                                foreach (var attribute in action.Attributes())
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
                                // Same fallback to navigator.gg_* as the circle. stroke-linejoin is
                                // passed on as read.
                                if (rect_fill.Equals(""))
                                    rect_fill = navigator.gg_fill;
                                if (rect_fill_opacity.Equals(""))
                                    rect_fill_opacity = navigator.gg_fill_opacity;
                                if (rect_stroke.Equals(""))
                                    rect_stroke = navigator.gg_stroke;
                                if (rect_stroke_dasharray.Equals(""))
                                    rect_stroke_dasharray = navigator.gg_stroke_dasharray;
                                if (rect_stroke_linecap.Equals(""))
                                    rect_stroke_linecap = navigator.gg_stroke_linecap;
                                if (rect_stroke_opacity.Equals(""))
                                    rect_stroke_opacity = navigator.gg_stroke_opacity;
                                if (rect_stroke_width.Equals(""))
                                    rect_stroke_width = navigator.gg_stroke_width;
                                if (rect_transform.Equals(""))
                                    rect_transform = navigator.gg_transform;

                                // height and width sit far apart in this list because the order is
                                // alphabetical: fill, fill_opacity, height, id, the stroke values,
                                // transform, width, x, y.
                                navigator.DoIwbRectProcess(ref CurSli, ref canvas, rect_fill, rect_fill_opacity, rect_height, rect_id, rect_stroke, rect_stroke_dasharray, rect_stroke_linecap, rect_stroke_linejoin, rect_stroke_opacity, rect_stroke_width, rect_transform, rect_width, rect_x, rect_y);
                            }
                            break;
                        case "svg":
                            // The svg element sets only the default page size in navigator.canvasWidth
                            // and navigator.canvasHeight. Pages read afterwards use it when they lack a
                            // width or height.
                            foreach (var attribute in action.Attributes())
                            {
                                // No fields are reset for svg, because its sizes live on navigator
                                // and stay there until another svg element overwrites them, beyond
                                // this walk as well. An svg with none of the three attributes
                                // changes nothing.
                                vname = attribute.Name.LocalName;
                                vvalue = attribute.Value;
                                switch (vname)
                                {
                                    // String cases match case-sensitively, so only an attribute
                                    // named exactly "viewBox" or "viewbox" reaches this branch.
                                    case "viewBox":
                                    case "viewbox":
                                        // Needs at least four values separated by single spaces.
                                        // Fewer values make t[2] or t[3] throw
                                        // IndexOutOfRangeException, and a double space adds an
                                        // empty entry that shifts the positions. Example: "0 0
                                        // 1024 768" gives 1024 by 768.
                                        t = vvalue.Split(' ');
                                        // Width is the third value minus the first, and height is
                                        // the fourth minus the second. Example: "10 20 1024 768"
                                        // gives 1014 by 748.
                                        navigator.canvasWidth = (int)(CNativeWIN32.ToDouble(t[2]) - CNativeWIN32.ToDouble(t[0]));
                                        navigator.canvasHeight = (int)(CNativeWIN32.ToDouble(t[3]) - CNativeWIN32.ToDouble(t[1]));
                                        break;
                                    case "width":
                                        // The cast truncates toward zero, so 1023.7 becomes 1023.
                                        // Each attribute overwrites the size, so whichever of
                                        // width, height and viewbox comes later in the element
                                        // wins.
                                        navigator.canvasWidth = (int)CNativeWIN32.ToDouble(vvalue);
                                        break;
                                    case "height":
                                        // Truncated like width. Width, height and viewbox are set
                                        // independently, so an svg with only a width keeps the
                                        // earlier canvasHeight.
                                        navigator.canvasHeight = (int)CNativeWIN32.ToDouble(vvalue);
                                        break;
                                }
                            }
                            break;
                        // tbreak reads no attributes and draws nothing. Only the text state on
                        // navigator changes, and its children are still read after the switch.
                        case "tbreak":
                            {
                                // Resets the text state kept on navigator: position back to 0,0, font
                                // size 12, and opaque black (alpha 255, red, green and blue 0).
                                navigator.textPropertyX = 0;
                                navigator.textPropertyY = 0;
                                navigator.textPropertyFontSize = 12;
                                navigator.textPropertyFontColor = Color.FromArgb(255, 0, 0, 0);
                            }
                            break;
                        // Text element. Its attributes are collected here, while the element
                        // itself is passed so that DoIwbTextProcess can read its content.
                        case "text":
                            {
                                // Text elements take no fallback from navigator.gg_*. Attributes that are
                                // absent stay empty strings.
                                text_id = "";
                                text_x = "";
                                text_y = "";
                                // A text fill of "none" is emptied as a shape fill is, but with no
                                // fallback afterwards, so it arrives as an empty string.
                                text_fill ="";
                                text_font_family = "";
                                text_font_size = "";
                                text_font_stretch = "";
                                text_font_style = "";
                                text_font_weight = "";
                                text_transform = "";
                                foreach (var attribute in action.Attributes())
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

                                // The element itself is passed so the callee can read its content.
                                // Its child elements are also read by the call after the switch.
                                navigator.DoIwbTextProcess(ref CurSli, ref canvas, text_fill, text_font_family, text_font_size, text_font_stretch, text_font_style, text_font_weight, text_id, text_transform, text_x, text_y, action);
                            }
                            break;
                        // Textarea element, read like text with width, height, text-align and
                        // text-decoration added. Its fields are reset and filled in the same way.
                        case "textarea":
                            {
                                textarea_id     = "";
                                textarea_x = "";
                                textarea_y = "";
                                textarea_width = "";
                                textarea_height = "";
                                textarea_fill ="";
                                textarea_font_family    = "";
                                textarea_font_size  = "";
                                textarea_font_stretch   = "";
                                textarea_font_style = "";
                                textarea_font_weight    = "";
                                textarea_text_align = "";
                                textarea_text_decoration    = "";
                                textarea_transform = "";
                                foreach (var attribute in action.Attributes())
                                {
                                    vname = attribute.Name.LocalName;
                                    vvalue = attribute.Value;
                                    switch (vname)
                                    {
                                        case "id": textarea_id = vvalue; break;
                                        case "x": textarea_x = vvalue; break;
                                        case "y": textarea_y = vvalue; break;
                                        case "width": textarea_width = vvalue; break;
                                        case "height": textarea_height = vvalue; break;
                                        case "fill":
                                                textarea_fill = vvalue;
                                                textarea_fill = textarea_fill.Replace("none", "");
                                                break;
                                        case "font-family": textarea_font_family = vvalue; break;
                                        case "font-size": textarea_font_size = vvalue; break;
                                        case "font-stretch": textarea_font_stretch = vvalue; break;
                                        case "font-style": textarea_font_style = vvalue; break;
                                        case "font-weight": textarea_font_weight = vvalue; break;
                                        case "text-align": textarea_text_align = vvalue; break;
                                        case "text-decoration": textarea_text_decoration = vvalue; break;
                                        case "transform": textarea_transform = vvalue; break;
                                    }
                                }

                                // As with text, the element is passed along with its attributes,
                                // and its children are still read after the switch.
                                navigator.DoIwbTextareaProcess(ref CurSli, ref canvas, textarea_fill, textarea_font_family, textarea_font_size, textarea_font_stretch, textarea_font_style, textarea_font_weight, textarea_height, textarea_id, textarea_text_align, textarea_text_decoration, textarea_transform, textarea_width, textarea_x, textarea_y, action);
                            }
                            break;
                        // tspan element, read like textarea without width and height. A tspan
                        // nested in a text element reaches this case only if this.action walks
                        // that text's children, which happens after DoIwbTextProcess has already
                        // been given the whole text element.
                        case "tspan":
                            {
                                tspan_id    = "";
                                tspan_fill = "";
                                tspan_font_family   = "";
                                tspan_font_size = "";
                                tspan_font_stretch  = "";
                                tspan_font_style    = "";
                                tspan_font_weight   = "";
                                tspan_text_align    = "";
                                tspan_text_decoration   = "";
                                tspan_transform = "";
                                tspan_x = "";
                                tspan_y = "";
                                foreach (var attribute in action.Attributes())
                                {
                                    vname = attribute.Name.LocalName;
                                    vvalue = attribute.Value;
                                    switch (vname)
                                    {
                                        case "id":  tspan_id = vvalue; break;
                                        case "fill":
                                            tspan_fill = vvalue;
                                            tspan_fill = tspan_fill.Replace("none", "");
                                            break;
                                        case "font-family":	tspan_font_family = vvalue; break;
                                        case "font-size":	tspan_font_size = vvalue; break;
                                        case "font-stretch":tspan_font_stretch = vvalue; break;
                                        case "font-style":	tspan_font_style = vvalue; break;
                                        case "font-weight": tspan_font_weight = vvalue; break;
                                        case "text-align":	tspan_text_align = vvalue; break;
                                        case "text-decoration": tspan_text_decoration = vvalue; break;
                                        case "transform":	tspan_transform = vvalue; break;
                                        case "x":	tspan_x = vvalue; break;
                                        case "y":	tspan_y = vvalue; break;
                                    }
                                }

                                // The tspan element is passed in the same way, and it is also read
                                // by the call after the switch.
                                navigator.DoIwbTspanProcess(ref CurSli, ref canvas, tspan_fill, tspan_font_family, tspan_font_size, tspan_font_stretch, tspan_font_style, tspan_font_weight, tspan_id, tspan_text_align, tspan_text_decoration, tspan_transform, action, tspan_x, tspan_y);
                            }
                            break;
                        // Video element, read like image except that fill-opacity is not read.
                        case "video":
                            {
                                video_id = "";
                                video_x = "";
                                video_y = "";
                                video_width = "";
                                video_height = "";
                                video_requiredExtension = "";
                                video_transform = "";
                                video_href = "";
                                foreach (var attribute in action.Attributes())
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
                                            // Resolved as for the image and link elements, with
                                            // every forward slash replaced by Utils.SEPA and the
                                            // result prefixed by iwb_dirfull and one separator.
                                            video_href = iwb_dirfull + Utils.SEPA + vvalue.Replace("/", Utils.SEPA);
                                            break;
                                    }
                                }

                                // iwb_dirfull is passed in addition to the href already resolved
                                // against it.
                                navigator.DoIwbVidesProcess(ref CurSli, ref canvas, video_height, video_href, video_id, video_requiredExtension, video_transform, video_width, video_x, video_y, iwb_dirfull);
                            }
                            break;
                    }

                    // Reassigning childList does not disturb the enclosing foreach, which took its
                    // enumerator from the sequence it started with. From here on the field holds
                    // this element's direct children.
                    childList = action.Elements();
                    // action.Elements() yields only direct child elements and is evaluated lazily.
                    // For an element with no children it is empty, and this.action is still
                    // invoked with that empty childList.
                    if (callback == null)
                    {
                        // The delegate is built once per Walk call and reused for every element. It
                        // captures only this, so it sees childList as it is when the call is made.
                        callback = () =>
                        {
                            // The this. prefix is required, because inside the loop the name
                            // action refers to the current XElement, which hides the field. The
                            // field is read when the callback runs, so if this.action has been
                            // reassigned by then, the callback calls the new delegate. If it is
                            // null at that point, the call throws NullReferenceException.
                            this.action();
                        };
                    }
                    // innerAction is assigned on every element, though it is the same delegate
                    // each time. Because it is an instance field, it still holds this callback
                    // after Walk returns, once any element has been read.
                    innerAction = callback;
                    // This call runs before the loop moves on, so anything done with this
                    // element's children finishes before the next sibling is read.
                    innerAction();
                }
            }
        }
    }
}
