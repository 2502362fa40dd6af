/*
 * Builds a WPF menu from a compact text definition. Merge parses the string into a tree of
 * BasicMenuItem nodes and drops the Window, Help, File or File-exit entries that the flags hide.
 * MergeItems then turns each node into a BasicIdeMenuItem and places top-level items by merge
 * order. Every item binds a RoutedCommand on the owning window: CanExecute asks the BasicIdeCtl,
 * and Executed raises the onClick callback. Icons are cut from one strip bitmap, and a grayed copy
 * is kept for the disabled state. Fixup, run on a parent item, refreshes enabled and checked
 * state, icon choice, MRU captions and the visibility of the design-mode and MRU entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Globalization;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace FendaLin.Basic.Classic
{
    /// <summary>
    /// A menu item tied to one CmdId; whether it is enabled and checked comes from BasicIdeCtl,
    /// while focus, popup and click events go to the callbacks given at construction.
    /// </summary>
    public class BasicIdeMenuItem : MenuItem
    {
        private BasicIdeCtl _basic_;
        private string _description_;
        private string _fileName_;

        /// <summary>
        /// Node of the parsed definition tree: mii holds the fields read by ParseItem, and items
        /// holds the children parsed from the braces after the item.
        /// </summary>
        internal class BasicMenuItem
        {
            public BasicIdeMenuItemInfoStruct mii;
            public int mergeorder;
            public List<BasicMenuItem> items = new List<BasicMenuItem>();
        }

        private EventHandler _onClick_;
        private EventHandler _onPopup_;
        private EventHandler _onSelect_;
        private System.Windows.Controls.Image _enabledIcon_;
        private System.Windows.Controls.Image _disabledIcon_;

        public readonly CommandConstants CmdId;

        public BasicIdeMenuItem() : base() { }
        /// <summary>
        /// Called from Fixup only with a non-empty MRU name; a name starting with '?' or '*' is
        /// replaced by the caption so that Description shows readable text.
        /// </summary>
        internal void SetFileName(string sFileName, string sCaption)
        {
            // sFileName is either the actual file name, or ?/* then the caption to be inserted
            if (sFileName[0] == '?' || sFileName[0] == '*') _fileName_ = sCaption;
            else _fileName_ = sFileName;
        }

        /// <summary>
        /// Appends the file name in quotes when one is set, e.g. description "Open" with file
        /// "a.bas" gives "Open 'a.bas'"; it can be null when the definition had no description
        /// line.
        /// </summary>
        public string Description
        {
            get
            {
                string s = _description_;
                if (_fileName_ != null && _fileName_ != "") s += " '" + _fileName_ + "'";
                return s;
            }
        }

        public int MergeOrder { get; set; }

        /// <summary>
        /// Only Bgra32 images are changed, others come back as they are; fully opaque pixels become
        /// their channel average with the given alpha, and partly transparent pixels are kept.
        /// Example: blue 30, green 60, red 90, alpha 255 becomes gray 60 with alpha 128.
        /// </summary>
        private static BitmapSource GrayOut(BitmapSource source, byte transparent)
        {
            if (source.Format != PixelFormats.Bgra32) return source;
            // For 32 bits per pixel this gives 4 bytes, so the stride is 4 times the width with no
            // row padding, matching the buffer handed to CopyPixels and Create.
            int bytesPerPixel = (source.Format.BitsPerPixel + 7) / 8;
            int bpl = bytesPerPixel * source.PixelWidth;
            byte[] pixels = new byte[bpl * source.PixelHeight];
            source.CopyPixels(pixels, bpl, 0);

            for (int row = 0; row < source.PixelHeight; row++)
            {
                for (int col = 0; col < source.PixelWidth; col++)
                {
                    int i = bpl * row + bytesPerPixel * col;
                    byte blue  = pixels[i + 0];
                    byte green = pixels[i + 1];
                    byte red   = pixels[i + 2];
                    byte alpha = pixels[i + 3];
                    if (alpha == 255)
                    {
                        byte gray = (byte)((red + green + blue) / 3);
                        pixels[i + 0] = gray;
                        pixels[i + 1] = gray;
                        pixels[i + 2] = gray;
                        pixels[i + 3] = transparent;
                   }
                }
            }
            return BitmapSource.Create(source.PixelWidth, source.PixelHeight,
                                       source.DpiX, source.DpiY, source.Format,
                                       null, pixels, bpl);
        }

        //try to change the color of rgb_color into transparent
        private static BitmapSource MakeTransparent(BitmapSource source, System.Windows.Media.Color color)
        {
            // Pixels whose RGB exactly equals the key color get alpha 0 whatever their previous
            // alpha; if the source is not Bgra32 nothing is made transparent.
            if (source.Format != PixelFormats.Bgra32) return source;
            int bytesPerPixel = (source.Format.BitsPerPixel + 7) / 8;
            int bpl = bytesPerPixel * source.PixelWidth;
            byte[] pixels = new byte[bpl * source.PixelHeight];
            source.CopyPixels(pixels, bpl, 0);

            for (int row = 0; row < source.PixelHeight; row++)
            {
                for (int col = 0; col < source.PixelWidth; col++)
                {
                    int i = bpl * row + bytesPerPixel * col;
                    byte blue = pixels[i + 0];
                    byte green = pixels[i + 1];
                    byte red = pixels[i + 2];
                    byte alpha = pixels[i + 3];
                    if (red == color.R && green == color.G && blue == color.B) pixels[i + 3] = 0;
                }
            }
            return BitmapSource.Create(source.PixelWidth, source.PixelHeight,
                                       source.DpiX, source.DpiY, source.Format,
                                       null, pixels, bpl);
        }

        /// <summary>
        /// Every item gets its own RoutedCommand and a binding on the window, with or without a
        /// shortcut, so clicks reach onClick through OnExecuted and enabling is decided by
        /// OnCanExecute.
        /// </summary>
        private BasicIdeMenuItem(Window window, BasicIdeCtl basic, int mergeOrder,
                BasicIdeMenuItemInfoStruct info, System.Drawing.Bitmap bitmap, int scale4,
                EventHandler onClick, EventHandler onPopup, EventHandler onSelect)
            : this()
        {
            Focusable = false; // otherwise double precedence with outer Menu
            _basic_ = basic;
            MergeOrder = mergeOrder;
            _onClick_ = onClick;
            _onPopup_ = onPopup;
            _onSelect_ = onSelect;
            Header = info.text.Replace('&', '_'); // '_' denotes the access key
            CmdId = info.cmdid;
            _description_ = info.description;

            // The low 16 bits hold the virtual key, and the higher bits are modifiers: 65536
            // Shift, 131072 Control, 262144 Alt. Example: 131072 + 83 (VK 'S') gives Ctrl+S.
            if (info.shortcut != 0)
            {
                ModifierKeys modifiers = 0;
                if ((info.shortcut & 131072) != 0) modifiers |= ModifierKeys.Control;
                if ((info.shortcut & 262144) != 0) modifiers |= ModifierKeys.Alt;
                if ((info.shortcut & 65536) != 0) modifiers |= ModifierKeys.Shift;
                KeyGesture gesture = new KeyGesture(KeyInterop.KeyFromVirtualKey(info.shortcut & 65535), modifiers);
                RoutedCommand command = new RoutedCommand();
                command.InputGestures.Add(gesture);
                Command = command;
                CommandBinding binding = new CommandBinding(command, OnExecuted, OnCanExecute);
                window.CommandBindings.Add(binding);
            }
            else
            {
                RoutedCommand command = new RoutedCommand();
                Command = command;
                CommandBinding binding = new CommandBinding(command, OnExecuted, OnCanExecute);
                window.CommandBindings.Add(binding);
            }
            if (info.bitmapid != -1)
            {
                // The top-left pixel of the whole strip serves as the background key for every
                // icon cut from it.
                System.Drawing.Color color = bitmap.GetPixel(0, 0); //get transparent color for assumed icons
                System.Windows.Media.Color color_rgb = default;
                color_rgb.B = color.B;
                color_rgb.G = color.G;
                color_rgb.R = color.R;
                // Cells are 16 pixels wide at scale 4 (scale4 counts quarters); multiplying before
                // dividing keeps integer precision, e.g. bitmapid 3 and scale4 6 give x = 72 and
                // width 24.
                Int32Rect rect = new Int32Rect(info.bitmapid * 16 * scale4 / 4, 0, 16 * scale4 / 4, bitmap.Height);
                // GetHbitmap creates a new GDI bitmap on each call, so the handle must be released
                // after each item's copy is made.
                IntPtr hbitmap = bitmap.GetHbitmap();
                BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                            hbitmap,
                            IntPtr.Zero, rect,
                            BitmapSizeOptions.FromEmptyOptions());
                NativeMethods.DeleteObject(hbitmap); // the source holds its own copy
                bitmapSource = MakeTransparent(bitmapSource, color_rgb);

                _enabledIcon_ = new System.Windows.Controls.Image();
                _enabledIcon_.BeginInit();
                _enabledIcon_.Source = bitmapSource;
                _enabledIcon_.EndInit();
                Icon = _enabledIcon_;

                _disabledIcon_ = new System.Windows.Controls.Image();
                _disabledIcon_.BeginInit();
                // Grayed from the already keyed source, so the background stays clear; the 128
                // alpha and the 0.5 opacity dim it together.
                _disabledIcon_.Source = GrayOut(bitmapSource, 128);
                _disabledIcon_.EndInit();
                _disabledIcon_.Opacity = 0.5;
            }
        }

        /// <summary>
        /// Removal relies on a fixed top-level layout: File first, Window second to last, Help
        /// last. When File stays but Exit is hidden, the last two entries of the File submenu are
        /// removed.
        /// </summary>
        internal static void Merge(BasicIdeCtl basic, System.Windows.Controls.Menu menu, string menudef, System.Drawing.Bitmap bitmap, int scale4, EventHandler onClick, EventHandler onPopup, EventHandler onSelect, bool fileMenuVisible, bool helpMenuVisible, bool sheetMenuVisible, bool fileExitVisible)
        {
            BasicMenuItem itmdef = new BasicMenuItem(), itmclsdef = null;
            ParseMenu(itmdef, menudef, true);
            // Window is removed before Help so that Help is still at Count - 1; reversing these
            // lines would remove the wrong item.
            if (!sheetMenuVisible) itmdef.items.RemoveAt(itmdef.items.Count - 2); // Window
            if (!helpMenuVisible) itmdef.items.RemoveAt(itmdef.items.Count - 1); // Help
            if (!fileMenuVisible) { itmdef.items.RemoveAt(0); }
            else if (!fileExitVisible) { itmclsdef = itmdef.items[0]; itmclsdef.items.RemoveAt(itmclsdef.items.Count - 2); itmclsdef.items.RemoveAt(itmclsdef.items.Count - 1); }
            MergeItems(Window.GetWindow(menu), basic, menu.Items, itmdef.items, bitmap, scale4, onClick, onPopup, onSelect, true);
        }

        /// <summary>
        /// Takes one '|'-separated item at a time, splits off its braced submenu and recurses into
        /// it. Top-level items get merge orders 0, 10, 20 and so on, while nested items all keep 0.
        /// </summary>
        private static void ParseMenu(BasicMenuItem parentmi, string menudef, bool top)
        {
            int nMergeOrder = 0;
            while (!String.IsNullOrEmpty(menudef))
            {
                string mitem = TakeItem(ref menudef), submenu = TakeSubmenu(ref mitem);
                BasicMenuItem itm = new BasicMenuItem();
                itm.mii = ParseItem(mitem);
                itm.mergeorder = nMergeOrder;
                parentmi.items.Add(itm);
                if (top) { itm.mergeorder = nMergeOrder; nMergeOrder += 10; }
                if (!String.IsNullOrEmpty(submenu)) ParseMenu(itm, submenu, false);
            }
        }

        private static void MergeItems(Window window, BasicIdeCtl basic, ItemCollection items, List<BasicMenuItem> basicmenuitems, Bitmap bitmap, int scale4, EventHandler onClick, EventHandler onPopup, EventHandler onSelect, bool top)
        {
            foreach (var itmdef in basicmenuitems)
            {
                // An item whose text is exactly "-" becomes a Separator and takes no part in merge
                // ordering or recursion.
                if (itmdef.mii.text == "-") items.Add(new Separator());
                else
                {
                    BasicIdeMenuItem mi = new BasicIdeMenuItem(window, basic, itmdef.mergeorder, itmdef.mii, bitmap, scale4,
                        onClick, onPopup, onSelect);
                    int intoPos = items.Count;
                    // The new item goes in front of the first of the items at the end whose merge
                    // order is higher: the search moves left from the end while the order is
                    // higher. If the last item's order is not higher, it goes at the end, which
                    // keeps menus with equal order in the sequence they were added.
                    if (top) // MergeOrder only applies to top-level items
                        for (int i = items.Count - 1; i >= 0; i--)
                        {
                            // Example: existing orders 0, 10, 40 and a new item with 20. At i = 2,
                            // 40 > 20 sets intoPos to 2; at i = 1, 10 stops the search, so the new
                            // item lands between 10 and 40.
                            object existing = items[i];
                            int mmo = 0;
                            // Any item without a readable MergeOrder counts as 0, which normally
                            // ends the leftward search at that item.
                            try { mmo = ((dynamic)existing).MergeOrder; } catch { } // some items can be Seperator
                            if (mmo > mi.MergeOrder) intoPos = i; else break;
                        }
                    items.Insert(intoPos, mi);
                    // Children are merged with top false, so they are appended in definition
                    // order.
                    MergeItems(window, basic, mi.Items, itmdef.items, bitmap, scale4, onClick, onPopup, onSelect, false);
                }
            }
        }

        /// <summary>
        /// Relies on item order: the element just before FileMRU1 and the one just before
        /// MacroDesignMode take the same visibility as that item, so a preceding separator hides
        /// with it.
        /// </summary>
        internal static void Fixup(MenuItem miParent, BasicIdeCtl basic)
        {
            System.Windows.UIElement lastItem = null;
            foreach (object objitem in miParent.Items)
            {
                if (objitem is BasicIdeMenuItem)
                {
                    BasicIdeMenuItem mi = objitem as BasicIdeMenuItem;
                    mi.IsEnabled = basic.IsMenuCommandEnabled(mi.CmdId);
                    mi.IsChecked = basic.IsMenuCommandChecked(mi.CmdId);
                    if (mi._enabledIcon_ != null)
                    {
                        if (mi.IsEnabled) { if (mi.Icon == mi._disabledIcon_) mi.Icon = mi._enabledIcon_; }
                        else { if (mi.Icon == mi._enabledIcon_) mi.Icon = mi._disabledIcon_; }
                    }
                    // The MRU commands are consecutive enum values, giving n as the 1-based slot.
                    // Example: FileMRU3 gives n = 3 and is hidden when FileMRULimit is below 3 or
                    // FileMRU[2] is empty; otherwise its header "_3 caption" makes the digit the
                    // access key.
                    if (mi.CmdId >= CommandConstants.FileMRU1 && mi.CmdId <= CommandConstants.FileMRU9)
                    {
                        int n = mi.CmdId - CommandConstants.FileMRU1 + 1;
                        mi.Visibility = n > basic.FileMRULimit ? Visibility.Collapsed : Visibility.Visible;
                        if (mi.Visibility == Visibility.Visible)
                        {
                            string fileName = basic.FileMRU[n - 1];
                            mi.Visibility = String.IsNullOrEmpty(fileName) ? Visibility.Collapsed : Visibility.Visible;
                            if (mi.Visibility == Visibility.Visible)
                            {
                                string sCaption = basic.MacroCaption(fileName);
                                mi.Header = "_" + n.ToString() + " " + sCaption;
                                mi.SetFileName(fileName, sCaption);
                            }
                        }
                        // Only the first MRU slot decides the preceding element, so it shows
                        // whenever at least the first entry is listed.
                        if (n == 1) lastItem.Visibility = mi.Visibility;
                    }
                    else if (mi.CmdId == CommandConstants.MacroDesignMode)
                    {
                        mi.Visibility = basic.DesignModeVisible ? Visibility.Visible : Visibility.Collapsed;
                        lastItem.Visibility = mi.Visibility;
                    }
                }
                lastItem = (objitem as System.Windows.UIElement);
            }
        }

        // Returns the MenuItem definition until matching '|' separator or end of string,
        // and returns the remaining MenuItems in menudef
        private static string TakeItem(ref string menudef)
        {
            // Counting braces keeps a '|' inside a submenu from splitting. Example:
            // "1,0:File{2,0:Open|3,0:Save}|4,0:Edit" returns the File part with its braces and
            // leaves "4,0:Edit". For the last item, i reaches the end and menudef becomes empty,
            // which stops ParseMenu's loop.
            int braceCount = 0, i, l; // find the '|' separator that is not inside {}
            for (i = 0, l = menudef.Length; i < l && (braceCount > 0 || menudef[i] != '|'); i++)
                switch (menudef[i])
                {
                    case '{': braceCount++; break;
                    case '}': braceCount--; break;
                }
            string mitem = menudef[..i];
            if (i == menudef.Length) menudef = ""; else menudef = menudef[(i + 1)..];
            return mitem;
        }

        // Returns the submenu from the MenuItem definition, removing it from said MenuItem definition
        private static string TakeSubmenu(ref string menuitemdef)
        {
            string submenu = "";
            // Takes everything from the first '{' to the last '}', so nested braces stay in the
            // submenu string for the recursive parse; the item keeps only the text before '{'.
            int i0 = menuitemdef.IndexOf('{');
            if (i0 > -1)
            {
                int i1 = menuitemdef.LastIndexOf('}');
                submenu = menuitemdef.Substring(i0 + 1, i1 - i0 - 1);
                menuitemdef = menuitemdef[..i0];
            }
            return submenu;
        }

        private static BasicIdeMenuItemInfoStruct ParseItem(string menuitemdef)
        {
            BasicIdeMenuItemInfoStruct info = new BasicIdeMenuItemInfoStruct();
            // Expected form is "cmdid,shortcut[,bitmapid]:text[\textra][\ndescription]". The limit
            // of 2 keeps any ':' in the text.
            string[] parts = menuitemdef.Split(new char[] { ':' }, 2);
            string[] top = parts[0].Split(new char[] { ',' });
            info.cmdid = (CommandConstants)Int16.Parse(top[0], CultureInfo.InvariantCulture);
            info.shortcut = Int32.Parse(top[1], CultureInfo.InvariantCulture);
            // Without a third number bitmapid stays -1, and the constructor then creates no icon.
            if (top.Length > 2) info.bitmapid = Int32.Parse(top[2], CultureInfo.InvariantCulture);
            string[] texts = parts[1].Split(new char[] { '\n' }, 3);
            // Text after a tab is dropped, as is any third newline-separated part.
            string[] name = texts[0].Split(new char[] { '\t' }, 2);
            info.text = name[0];
            if (texts.Length > 1) info.description = texts[1];
            return info;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Passes this as sender on gaining focus and null on losing it, so the handler can
            // tell a new selection from a cleared one.
            _onSelect_?.Invoke(this, e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            _onSelect_?.Invoke(null, e);
            base.OnLostKeyboardFocus(e);
        }

        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            _onPopup_?.Invoke(this, e);
            base.OnSubmenuOpened(e);
        }

        private void OnCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Items that have children are always executable so their submenus can open; leaf
            // items ask the control about their CmdId.
            args.CanExecute = Items.Count > 0 || _basic_.IsMenuCommandEnabled(CmdId);
        }

        private void OnExecuted(object sender, ExecutedRoutedEventArgs args)
        {
            _onClick_?.Invoke(this, new EventArgs());
        }
    }

    /// <summary>
    /// Plain field holder filled by ParseItem; a bitmapid of -1 means the item has no icon.
    /// </summary>
    class BasicIdeMenuItemInfoStruct
    {
        public CommandConstants cmdid;
        public int shortcut;
        public string text;
        public string description;
        public int bitmapid = -1;
    }
}
