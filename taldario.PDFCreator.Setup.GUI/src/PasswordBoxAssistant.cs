/*
 * Lets a PasswordBox's Password take part in data binding through attached properties:
 * BindPassword turns syncing on or off, and BoundPassword carries the value. Typing raises
 * PasswordChanged, whose handler copies the box's text into BoundPassword while a private
 * UpdatingPassword flag is set. The BoundPassword callback then skips writing that text back. When
 * a binding changes BoundPassword while the flag is clear, the new value is pushed into the box.
 */
using System.Windows;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI;

public static class PasswordBoxAssistant
{
    /// <summary>
    /// Defaults to the empty string; its change callback does nothing for elements whose
    /// BindPassword is false.
    /// </summary>
    public static readonly DependencyProperty BoundPassword =
        DependencyProperty.RegisterAttached("BoundPassword", typeof(string), typeof(PasswordBoxAssistant),
            new PropertyMetadata(string.Empty, OnBoundPasswordChanged));

    public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached("BindPassword", typeof(bool),
        typeof(PasswordBoxAssistant), new PropertyMetadata(false, OnBindPasswordChanged));

    /// <summary>
    /// Private flag that is true only while HandlePasswordChanged copies the box's text outward.
    /// </summary>
    private static readonly DependencyProperty UpdatingPassword =
        DependencyProperty.RegisterAttached("UpdatingPassword", typeof(bool), typeof(PasswordBoxAssistant),
            new PropertyMetadata(false));

    private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var box = d as PasswordBox;
        if (d == null || !GetBindPassword(d))
            return;

        // Important: remove the handler to avoid infinite recursion between BoundPassword and PasswordBox.Password
        box.PasswordChanged -= HandlePasswordChanged;
        var newPassword = (string)e.NewValue;

        // Skipped when the change came from the box itself, so its own text is not assigned back
        // to it.
        if (!GetUpdatingPassword(box))
            box.Password = newPassword;

        box.PasswordChanged += HandlePasswordChanged;
    }

    private static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
    {
        if (dp is not PasswordBox box)
            return;

        var wasBound = (bool)e.OldValue;
        var needToBind = (bool)e.NewValue;

        // Removing the old subscription when going from bound to unbound, and adding it only when
        // turning on, keeps at most one handler attached.
        if (wasBound)
            box.PasswordChanged -= HandlePasswordChanged;

        if (needToBind)
            box.PasswordChanged += HandlePasswordChanged;
    }

    private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
    {
        var box = sender as PasswordBox;

        // Set before and cleared after the synchronous write, so the BoundPassword callback
        // triggered by that write sees the flag.
        SetUpdatingPassword(box, true);
        SetBoundPassword(box, box.Password);
        SetUpdatingPassword(box, false);
    }

    public static void SetBindPassword(DependencyObject dp, bool value)
    {
        dp.SetValue(BindPassword, value);
    }

    public static bool GetBindPassword(DependencyObject dp)
    {
        return (bool)dp.GetValue(BindPassword);
    }

    public static string GetBoundPassword(DependencyObject dp)
    {
        return (string)dp.GetValue(BoundPassword);
    }

    public static void SetBoundPassword(DependencyObject dp, string value)
    {
        dp.SetValue(BoundPassword, value);
    }

    private static bool GetUpdatingPassword(DependencyObject dp)
    {
        return (bool)dp.GetValue(UpdatingPassword);
    }

    private static void SetUpdatingPassword(DependencyObject dp, bool value)
    {
        dp.SetValue(UpdatingPassword, value);
    }
}
