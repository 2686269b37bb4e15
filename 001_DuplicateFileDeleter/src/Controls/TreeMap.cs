using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DuplicateFileDeleter.Models.DiskModels;

namespace DuplicateFileDeleter.Controls;

/// <summary>
/// Any template for this control must supply a Canvas with this name; tiles are placed on it.
/// </summary>
[TemplatePart(Name = "PART_Canvas", Type = typeof(Canvas))]
public class TreeMap : Control
{
    // 定义一个依赖属性，用于存储项目源
    public static readonly DependencyProperty ItemsSourceProperty;

    /// <summary>
    /// Replacing the collection triggers RedrawPropertyChanged; the sequence holds the items whose
    /// sizes set the tile areas.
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
    /// Bubbling routed event, so handlers on ancestor elements also receive file clicks from this
    /// control.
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
            textChangedHandler));

    // 选项按钮点击时触发的命令
    public static readonly DependencyProperty FileOptionCommandProperty = DependencyProperty.Register(
        "FileOptionCommand", typeof(ICommand), typeof(TreeMap), new PropertyMetadata(null));

    // 忽略按钮点击时触发的命令
    public static readonly DependencyProperty FileIgnoreCommandProperty = DependencyProperty.Register(
        "FileIgnoreCommand", typeof(ICommand), typeof(TreeMap), new PropertyMetadata(null));

    // 打开按钮点击时触发的命令
    public static readonly DependencyProperty FileOpenCommandProperty = DependencyProperty.Register(
        "FileOpenCommand", typeof(ICommand), typeof(TreeMap), new PropertyMetadata(null));


    public ICommand FileClickCommand
    {
        get => (ICommand)GetValue(FileClickCommandProperty);
        set => SetValue(FileClickCommandProperty, value);
    }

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

    /// <summary>
    /// Passed unchanged to FileClickCommand; null unless set.
    /// </summary>
    public object FileClickCommandParameter
    {
        get => GetValue(FileClickCommandParameterProperty);
        set => SetValue(FileClickCommandParameterProperty, value);
    }

    /// <summary>
    /// Binds two-way by default, so a selection made in the control flows back to the bound source
    /// without Mode=TwoWay.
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
    /// Size used for the last layout, for comparing against new sizes.
    /// </summary>
    private Size _lastSize;
    /// <summary>
    /// Set whenever a redraw is requested and pending.
    /// </summary>
    private bool _redrawRequired;

    /// <summary>
    /// True while a draw is in progress; guards against re-entrant drawing.
    /// </summary>
    private bool _rendering;

    // 用于保存已渲染的Border元素的列表，便于在重绘时清除
    private readonly List<Border> _borders = [];
    private bool _isInitialized;

    // 定义一个静态构造函数，用于注册依赖属性
    static TreeMap()
    {
        // Without this override the control would use the Control base style and never find its
        // own template, so PART_Canvas would not exist.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeMap), new FrameworkPropertyMetadata(typeof(TreeMap)));
        // ItemsSource is registered here rather than in a field initializer so that it is created
        // in the static constructor, right after the default style key override. AffectsRender
        // also makes WPF invalidate the visual when the source is replaced.
        ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource),
            typeof(IEnumerable<DiskFileSystemItem>), typeof(TreeMap),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender,
                RedrawPropertyChanged));
    }

    // 构造函数
    public TreeMap()
    {
        // Setup that needs the visual tree is deferred until the control is loaded.
        Loaded += OnLoaded;
    }

    // 当控件加载时触发
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
    }

    // 应用模板时获取画布
    public override void OnApplyTemplate()
    {
        // The result is null when the template lacks a Canvas named PART_Canvas; drawing code must
        // allow for a missing canvas.
        _canvas = GetTemplateChild("PART_Canvas") as Canvas;
    }

    // 当ItemsSource属性发生变化时的回调方法
    private static void RedrawPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    // 当ItemsSource的内部属性发生变化时的回调方法
    private void OnInnerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
    }

    // 当ItemsSource集合发生变化时的回调方法
    private void OnCollectionChanged(object s, NotifyCollectionChangedEventArgs e)
    {
    }

    // 当SelectedFile属性发生变化时的回调方法
    private static void textChangedHandler(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    // 当尺寸发生变化时的回调方法
    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Resizing goes through the same queue as data changes, so repeated size events while a
        // draw is running cause no overlapping draws.
        EnqueueRedraw();
    }

    // 将重绘操作放入队列中
    private void EnqueueRedraw()
    {
        // The request is remembered before TryDraw runs, so a redraw asked for during an ongoing
        // draw is still known to be outstanding.
        _redrawRequired = true;
        TryDraw();
    }

    // 尝试进行绘制
    private void TryDraw()
    {
        // A draw already in progress swallows this request; _redrawRequired stays set, so a
        // pending redraw is recorded rather than lost, and nested calls never run Draw
        // recursively.
        if (_rendering)
        {
            return;
        }

        // The flag is set before Draw runs, so any redraw requested while drawing sees it and
        // returns.
        _rendering = true;
        Draw();
    }

    // 处理单个Border元素
    private void releaseBorder(Border border)
    {
    }

    // 绘制文件树
    private void Draw()
    {
    }

    // 过滤可绘制的箱子
    private List<DiskFileSystemItem> filterRenderableBox(List<DiskFileSystemItem> items)
    {
        return default;
    }

    // 渲染结束
    private void renderdone()
    {
    }

    // 渲染单个文件项
    private Border renderSingleBorder(int level, Rect divRect, DiskFileSystemItem i)
    {
        return default;
    }

    // 绑定文件项的点击命令
    private void bindClickCommand(Border c, DiskFileSystemItem data)
    {
    }

    // 绑定右键菜单响应
    private void bindRightClickResponse(Border c, DiskFileSystemItem data, ICommand command, string btnType,
        Visibility? visibility = null)
    {
    }

    // 绑定按钮事件
    private void bindButtonAction(Border c, DiskFileSystemItem data)
    {
    }

    // 鼠标进入文件項
    private void showButton(object a, MouseEventArgs e)
    {
    }

    // 鼠标离开
    private void hideButton(object a, MouseEventArgs e)
    {
    }

    // 鼠标按下
    private void Border_MouseLeftButtonDown(object a, MouseButtonEventArgs e)
    {
    }

    // 鼠标抬起
    private void Border_MouseLeftButtonUp(object a, MouseButtonEventArgs e)
    {
    }

    // 计算可见的范围
    private List<Rect> getVisibleRange(List<long> rectSize, double height, double width, long viewGroupSize)
    {
        return default;
    }

    // 判断范围是否符合条件
    private bool filterRange(List<long> value, double sum, double width, double n, long b, bool isLast, double height)
    {
        return default;
    }

    // 计算比率
    private double calculate(List<long> values, double x, double y, double length, long param, bool param1)
    {
        return default;
    }

    // 获取指定值的颜色
    private Color getColor(long value, bool isWin = false, byte increase = 255)
    {
        return default;
    }

    // 将指定值转换为文本
    private string valueToString(long value)
    {
        return default;
    }

    // 定时器触发的回调方法
    private void Timer_Tick(object sender, EventArgs e)
    {
    }

    // 画布区域大小发生变化时的回调方法
    private void Area_SizeChanged(object sender, SizeChangedEventArgs e)
    {
    }
}
