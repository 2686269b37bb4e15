/*
 * Draws a flat treemap of disk items as coloured Border tiles on the template's canvas, with each
 * item's area taken from its size through TreeMapLayout.Squarify. Changes to ItemsSource, to that
 * source's collection or property notifications, to SelectedFile and to the control's size all go
 * through EnqueueRedraw. EnqueueRedraw sets a flag and draws at once unless a draw is already
 * running; if the flag is set again during a draw, another pass is queued at Background priority.
 * Canvas resizes are debounced by a 200 ms DispatcherTimer created on the first Loaded. Each draw
 * unhooks and removes the previous tiles before building new ones. A left press and release on one
 * tile selects it, raises FileClick and runs FileClickCommand.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DuplicateFileDeleter.Models.DiskModels;

// The default template of TreeMap (with its PART_Canvas) lives in this assembly's Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace DuplicateFileDeleter.Controls;

/// <summary>
/// The template must supply a Canvas with this name; if it is missing or is another type, Draw only
/// clears old tiles and returns.
/// </summary>
[TemplatePart(Name = "PART_Canvas", Type = typeof(Canvas))]
public class TreeMap : Control
{
    // 定义一个依赖属性，用于存储项目源
    public static readonly DependencyProperty ItemsSourceProperty;

    /// <summary>
    /// Read once per draw through ToList; null and zero-size entries are skipped and the rest are
    /// laid out biggest first.
    /// </summary>
    public IEnumerable<DiskFileSystemItem> ItemsSource
    {
        get => (IEnumerable<DiskFileSystemItem>)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    // 在文件点击时触发的事件路由
    public static readonly RoutedEvent FileClickEvent = EventManager.RegisterRoutedEvent(
        "FileClick", RoutingStrategy.Bubble, typeof(EventHandler<FileClickEventArgs>), typeof(TreeMap));

    /// <summary>
    /// Bubbles up from the control; it is raised on a completed left click after SelectedFile is
    /// set and before FileClickCommand runs.
    /// </summary>
    public event EventHandler<FileClickEventArgs> FileClick
    {
        add { AddHandler(FileClickEvent, value); }
        remove { RemoveHandler(FileClickEvent, value); }
    }

    // 文件点击时执行的命令
    public static readonly DependencyProperty FileClickCommandProperty = DependencyProperty.Register(
        "FileClickCommand", typeof(ICommand), typeof(TreeMap), new PropertyMetadata(null));

    // 文件点击时执行命令的参数
    public static readonly DependencyProperty FileClickCommandParameterProperty = DependencyProperty.Register(
        "FileClickCommandParameter", typeof(object), typeof(TreeMap), new PropertyMetadata(null));

    // 当前选中的文件
    public static readonly DependencyProperty SelectedFileProperty = DependencyProperty.Register("SelectedFile",
        typeof(DiskFileSystemItem), typeof(TreeMap),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            SelectedFilePropertyChanged));

    // 选项按钮点击时触发的命令
    public static readonly DependencyProperty FileOptionCommandProperty = DependencyProperty.Register(
        "FileOptionCommand", typeof(ICommand), typeof(TreeMap), new PropertyMetadata(null));

    // 忽略按钮点击时触发的命令
    public static readonly DependencyProperty FileIgnoreCommandProperty = DependencyProperty.Register(
        "FileIgnoreCommand", typeof(ICommand), typeof(TreeMap), new PropertyMetadata(null));

    // 打开按钮点击时触发的命令
    public static readonly DependencyProperty FileOpenCommandProperty = DependencyProperty.Register(
        "FileOpenCommand", typeof(ICommand), typeof(TreeMap), new PropertyMetadata(null));


    /// <summary>
    /// Executed only when CanExecute returns true, with FileClickCommandParameter as the argument,
    /// or the clicked item when that is null.
    /// </summary>
    public ICommand FileClickCommand
    {
        get => (ICommand)GetValue(FileClickCommandProperty);
        set => SetValue(FileClickCommandProperty, value);
    }

    /// <summary>
    /// Read only while tiles are built and registered with no change callback, so a new command
    /// appears in the menus only after something else causes a redraw; the same holds for the
    /// ignore and open commands.
    /// </summary>
    public ICommand FileOptionCommand
    {
        get => (ICommand)GetValue(FileOptionCommandProperty);
        set => SetValue(FileOptionCommandProperty, value);
    }

    public ICommand FileIgnoreCommand
    {
        get => (ICommand)GetValue(FileIgnoreCommandProperty);
        set => SetValue(FileIgnoreCommandProperty, value);
    }

    public ICommand FileOpenCommand
    {
        get => (ICommand)GetValue(FileOpenCommandProperty);
        set => SetValue(FileOpenCommandProperty, value);
    }

    public object FileClickCommandParameter
    {
        get => GetValue(FileClickCommandParameterProperty);
        set => SetValue(FileClickCommandParameterProperty, value);
    }

    /// <summary>
    /// Two-way by default and set by a click; the tile whose item equals it by == is drawn lighter,
    /// and each change rebuilds every tile.
    /// </summary>
    public DiskFileSystemItem SelectedFile
    {
        get => (DiskFileSystemItem)GetValue(SelectedFileProperty);
        set => SetValue(SelectedFileProperty, value);
    }

    // 用于渲染文件树的Canvas控件
    private Canvas _canvas;

    // 用于延迟执行某些操作的定时器
    private DispatcherTimer _delayTimer;
    /// <summary>
    /// Canvas size captured at the start of each draw that has something to lay out.
    /// </summary>
    private Size _lastSize;
    /// <summary>
    /// Set by every redraw request and cleared as Draw starts, so a request raised during a draw
    /// stays visible to renderdone.
    /// </summary>
    private bool _redrawRequired;

    /// <summary>
    /// Re-entrancy guard; while true, requests only set _redrawRequired.
    /// </summary>
    private bool _rendering;

    // 用于保存已渲染的Border元素的列表，便于在重绘时清除
    private readonly List<Border> _borders = [];
    /// <summary>
    /// Loaded can fire again when the control is re-added to the visual tree; this guard stops the
    /// SizeChanged handler and the timer from being attached twice.
    /// </summary>
    private bool _isInitialized;

    /// <summary>
    /// The tile the left button went down on.
    /// </summary>
    private Border _pressedBorder;

    // 定义一个静态构造函数，用于注册依赖属性
    static TreeMap()
    {
        // Points the default style lookup at this type, so the template from the theme dictionary
        // is applied.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeMap), new FrameworkPropertyMetadata(typeof(TreeMap)));
        // AffectsRender plus RedrawPropertyChanged: replacing the source moves the change
        // subscriptions to the new object and redraws.
        ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource),
            typeof(IEnumerable<DiskFileSystemItem>), typeof(TreeMap),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender,
                RedrawPropertyChanged));
    }

    // 构造函数
    public TreeMap()
    {
        Loaded += OnLoaded;
    }

    // 当控件加载时触发
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (!_isInitialized)
        {
            _isInitialized = true;
            SizeChanged += OnSizeChanged;
            // Debounce window for canvas resizes; see Area_SizeChanged.
            _delayTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            _delayTimer.Tick += Timer_Tick;
        }
        // Every Loaded requests a redraw, because the canvas may only now have a size.
        EnqueueRedraw();
    }

    // 应用模板时获取画布
    public override void OnApplyTemplate()
    {
        // Yields null when the part is missing or is not a Canvas; the other methods check for
        // null before using it.
        _canvas = GetTemplateChild("PART_Canvas") as Canvas;
        if (_canvas != null)
        {
            _canvas.SizeChanged += Area_SizeChanged;
        }
        EnqueueRedraw();
    }

    // 当ItemsSource属性发生变化时的回调方法
    private static void RedrawPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var map = (TreeMap)d;
        // Unsubscribing from the old source keeps its later notifications from redrawing this map.
        if (e.OldValue is INotifyCollectionChanged oldCollection)
        {
            oldCollection.CollectionChanged -= map.OnCollectionChanged;
        }
        if (e.OldValue is INotifyPropertyChanged oldSource)
        {
            oldSource.PropertyChanged -= map.OnInnerPropertyChanged;
        }
        // A source may implement both interfaces, so both are checked independently.
        if (e.NewValue is INotifyCollectionChanged newCollection)
        {
            newCollection.CollectionChanged += map.OnCollectionChanged;
        }
        if (e.NewValue is INotifyPropertyChanged newSource)
        {
            newSource.PropertyChanged += map.OnInnerPropertyChanged;
        }
        map.EnqueueRedraw();
    }

    // 当ItemsSource的内部属性发生变化时的回调方法
    private void OnInnerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Any property change on the source object triggers a redraw, whatever its name.
        EnqueueRedraw();
    }

    // 当ItemsSource集合发生变化时的回调方法
    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        EnqueueRedraw();
    }

    // 当SelectedFile属性发生变化时的回调方法
    private static void SelectedFilePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The selected tile is drawn lighter, so a new selection repaints the map.
        ((TreeMap)d).EnqueueRedraw();
    }

    // 当尺寸发生变化时的回调方法
    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        EnqueueRedraw();
    }

    // 将重绘操作放入队列中
    private void EnqueueRedraw()
    {
        _redrawRequired = true;
        TryDraw();
    }

    // 尝试进行绘制
    private void TryDraw()
    {
        // A request that arrives during Draw is not lost: its flag is picked up by renderdone.
        if (_rendering)
        {
            return;
        }

        _rendering = true;
        Draw();
    }

    // 处理单个Border元素
    private void releaseBorder(Border border)
    {
        // Detaches every handler and the menu so that discarded tiles keep no references back to
        // this control.
        border.MouseEnter -= Border_MouseEnter;
        border.MouseLeave -= Border_MouseLeave;
        border.MouseLeftButtonDown -= Border_MouseLeftButtonDown;
        border.MouseLeftButtonUp -= Border_MouseLeftButtonUp;
        border.ContextMenu = null;
        _canvas?.Children.Remove(border);
    }

    // 绘制文件树
    private void Draw()
    {
        // Cleared before building, so only requests made during this pass cause another one.
        _redrawRequired = false;
        foreach (var border in _borders)
        {
            releaseBorder(border);
        }
        _borders.Clear();

        // Without the template's canvas, or before it has a size, there is nothing to draw on.
        if (_canvas == null || ItemsSource == null || _canvas.ActualWidth <= 0 || _canvas.ActualHeight <= 0)
        {
            // renderdone has to run on every exit path, or _rendering would stay true and block
            // all later draws.
            renderdone();
            return;
        }

        _lastSize = new Size(_canvas.ActualWidth, _canvas.ActualHeight);
        var items = filterRenderableBox(ItemsSource.ToList());
        // The sum of these sizes is the total that Squarify divides the canvas area by.
        var sizes = items.Select(i => (long)i.Size).ToList();
        // Note the argument order: height comes before width here, and getVisibleRange passes
        // width first to Squarify.
        var rects = getVisibleRange(sizes, _lastSize.Height, _lastSize.Width, sizes.Sum());
        // rects[index] pairs with items[index], because the sizes were taken from the already
        // sorted list.
        for (var index = 0; index < items.Count; index++)
        {
            // Level is always 0 here, so every tile gets a 1-pixel white border.
            var border = renderSingleBorder(0, rects[index], items[index]);
            _borders.Add(border);
            _canvas.Children.Add(border);
        }
        renderdone();
    }

    // 过滤可绘制的箱子
    private List<DiskFileSystemItem> filterRenderableBox(List<DiskFileSystemItem> items)
    {
        // Empty items would get no area; the rest are laid out biggest first.
        return items.Where(i => i != null && i.Size > 0).OrderByDescending(i => i.Size).ToList();
    }

    // 渲染结束
    private void renderdone()
    {
        // Releases the guard before checking the flag, so that the queued TryDraw can start.
        _rendering = false;
        // A redraw asked for while drawing runs once more now.
        if (_redrawRequired)
        {
            // Background priority lets layout and input run before the next pass; TryDraw checks
            // the guard again.
            Dispatcher.BeginInvoke(new Action(TryDraw), DispatcherPriority.Background);
        }
    }

    // 渲染单个文件项
    private Border renderSingleBorder(int level, Rect divRect, DiskFileSystemItem item)
    {
        // Width and height are clamped at 0 because WPF rejects negative sizes.
        var border = new Border
        {
            Width = Math.Max(0, divRect.Width),
            Height = Math.Max(0, divRect.Height),
            Background = new SolidColorBrush(getColor((long)item.Size, item == SelectedFile)),
            BorderBrush = Brushes.White,
            BorderThickness = new Thickness(level == 0 ? 1 : 0.5),
            ToolTip = $"{item.FullPath}{Environment.NewLine}{valueToString((long)item.Size)}",
            Tag = item,
        };
        // Only tiles big enough to read get a caption.
        if (divRect.Width > 40 && divRect.Height > 30)
        {
            // IsHitTestVisible is false so that clicks and hover land on the Border, not on its
            // text.
            border.Child = new TextBlock
            {
                Text = $"{item.Name}{Environment.NewLine}{valueToString((long)item.Size)}",
                Foreground = Brushes.White,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Margin = new Thickness(4),
                IsHitTestVisible = false,
            };
        }
        Canvas.SetLeft(border, divRect.X);
        Canvas.SetTop(border, divRect.Y);
        // Hover, click and context menu handlers are all attached here and are removed again by
        // releaseBorder.
        bindClickCommand(border, item);
        bindButtonAction(border, item);
        return border;
    }

    // 绑定文件项的点击命令
    private void bindClickCommand(Border border, DiskFileSystemItem data)
    {
        // Press and release are handled as a pair: the press records the tile and the release
        // completes the click only on that same tile.
        border.MouseLeftButtonDown += Border_MouseLeftButtonDown;
        border.MouseLeftButtonUp += Border_MouseLeftButtonUp;
    }

    // 绑定右键菜单响应
    private void bindRightClickResponse(Border border, DiskFileSystemItem data, ICommand command, string btnType,
        Visibility? visibility = null)
    {
        // A null command adds no menu item; a tile with no commands keeps a null ContextMenu.
        if (command == null)
        {
            return;
        }
        // The first item added creates the menu, and later items are appended to it in call order.
        border.ContextMenu ??= new ContextMenu();
        border.ContextMenu.Items.Add(new MenuItem
        {
            Header = btnType,
            Command = command,
            CommandParameter = data,
            Visibility = visibility ?? Visibility.Visible,
        });
    }

    // 绑定按钮事件
    private void bindButtonAction(Border border, DiskFileSystemItem data)
    {
        border.MouseEnter += Border_MouseEnter;
        border.MouseLeave += Border_MouseLeave;
        bindRightClickResponse(border, data, FileOptionCommand, "Option");
        bindRightClickResponse(border, data, FileIgnoreCommand, "Ignore");
        // File.Exists is checked for each tile on every draw; the Open item is collapsed for a
        // non-directory whose path does not exist at that moment.
        bindRightClickResponse(border, data, FileOpenCommand, "Open", data.IsDirectory || System.IO.File.Exists(data.FullPath) ? Visibility.Visible : Visibility.Collapsed);
    }

    // 鼠标进入文件項
    private void Border_MouseEnter(object sender, MouseEventArgs e)
    {
        if (sender is Border border)
        {
            // Dims the tile under the pointer; Border_MouseLeave restores it.
            border.Opacity = 0.8;
        }
    }

    // 鼠标离开
    private void Border_MouseLeave(object sender, MouseEventArgs e)
    {
        if (sender is Border border)
        {
            border.Opacity = 1;
        }
    }

    // 鼠标按下
    private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is Border border)
        {
            // Marking the press handled keeps it from bubbling to parents of the map.
            _pressedBorder = border;
            e.Handled = true;
        }
    }

    // 鼠标抬起
    private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        // A click is a press and a release on the same tile.
        if (!(sender is Border border) || border != _pressedBorder || !(border.Tag is DiskFileSystemItem data))
        {
            // A release on another tile, or on a tile without an item, cancels the pending click.
            _pressedBorder = null;
            return;
        }
        _pressedBorder = null;
        e.Handled = true;
        // This assignment triggers a redraw through SelectedFilePropertyChanged, so the tiles are
        // rebuilt after the click.
        SelectedFile = data;
        RaiseEvent(new FileClickEventArgs(FileClickEvent, this, data));
        var parameter = FileClickCommandParameter ?? data;
        if (FileClickCommand?.CanExecute(parameter) == true)
        {
            FileClickCommand.Execute(parameter);
        }
    }

    // 计算可见的范围
    private List<Rect> getVisibleRange(List<long> rectSize, double height, double width, long viewGroupSize)
    {
        // Each array from Squarify is read as x, y, width and height, laid out from the canvas
        // origin.
        return TreeMapLayout.Squarify(rectSize, 0, 0, width, height, viewGroupSize)
            .Select(r => new Rect(r[0], r[1], r[2], r[3])).ToList();
    }

    // 获取指定值的颜色
    private Color getColor(long value, bool isSelected = false, byte alpha = 255)
    {
        // Hue runs from green (1 KB and less) to red (100 GB and more) on a log scale; the
        // selected tile is drawn lighter.
        var t = Math.Max(0, Math.Min(1, (Math.Log10(Math.Max(1, value)) - 3) / 8));
        // Example: 1,000,000 bytes gives log10 = 6 and t = 0.375, so red = 123 (123.75 truncated
        // by the byte cast), green = 128, blue = 60; when selected, the colour becomes 173, 178,
        // 110.
        var red = (byte)(60 + 170 * t);
        var green = (byte)(170 - 110 * t);
        var blue = (byte)60;
        // Adding 50 to each channel, capped at 255, lightens the selected tile without changing
        // its hue much.
        if (isSelected)
        {
            red = (byte)Math.Min(255, red + 50);
            green = (byte)Math.Min(255, green + 50);
            blue = (byte)Math.Min(255, blue + 50);
        }
        return Color.FromArgb(alpha, red, green, blue);
    }

    // 将指定值转换为文本
    private string valueToString(long value)
    {
        // The tooltip and the caption share this formatting of byte counts.
        return DuplicateFileDeleter.Helper.Util.GetFileSizeString(value);
    }

    // 定时器触发的回调方法
    private void Timer_Tick(object sender, EventArgs e)
    {
        // Stopping first makes the timer fire only once for each quiet period.
        _delayTimer.Stop();
        EnqueueRedraw();
    }

    // 画布区域大小发生变化时的回调方法
    private void Area_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // While the canvas is being resized the redraw waits until the size stays put.
        if (_delayTimer == null)
        {
            // Before the first Loaded there is no timer, so a resize redraws at once.
            EnqueueRedraw();
            return;
        }
        // Stop and then Start resets the 200 ms countdown, so the redraw runs only after resizing
        // pauses.
        _delayTimer.Stop();
        _delayTimer.Start();
    }
}
