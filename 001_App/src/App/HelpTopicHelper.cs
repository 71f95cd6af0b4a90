/*
 * Lets any element carry a help topic through the attached Topic property and answers the standard
 * Help command by opening that topic in a compiled help file. The static constructor registers one
 * class-level binding on FrameworkElement, so it takes effect once the class is first touched, for
 * example when XAML sets Topic or code calls ShowHelp. Help_Executed reads the topic through
 * FindTopic and opens it only when the topic has visible text; ShowHelp opens a given topic
 * directly.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// Attaches help topics to elements and opens the help file for the Help command
    /// </summary>
    internal static class HelpTopicHelper
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A hidden Windows Forms form that serves as the parent control that
        /// System.Windows.Forms.Help.ShowHelp takes, since WPF windows are not Forms controls.
        /// </summary>
        private static System.Windows.Forms.Form helpOwner = new System.Windows.Forms.Form();

        private static string helpFile = "Help.chm";

        /// <summary>
        /// Registered without metadata, so an element that never sets Topic reads back null.
        /// </summary>
        public static readonly DependencyProperty TopicProperty =
            DependencyProperty.RegisterAttached("Topic", typeof(string), typeof(HelpTopicHelper));

        static HelpTopicHelper()
        {
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement),
                new CommandBinding(ApplicationCommands.Help,
                    new ExecutedRoutedEventHandler(Help_Executed),
                    new CanExecuteRoutedEventHandler(Help_CanExecute)));
        }

        /// <summary>
        /// Opens the help file at the given topic
        /// </summary>
        /// <param name="topic"></param>
        public static void ShowHelp(string topic)
        {
            log.Info("Entering ShowHelp");
            System.Windows.Forms.Help.ShowHelp(helpOwner, helpFile, System.Windows.Forms.HelpNavigator.Topic, topic);
            log.Info("Exiting ShowHelp");
        }

        public static string GetTopic(DependencyObject element)
        {
            return (string)element.GetValue(TopicProperty);
        }

        public static void SetTopic(DependencyObject element, string value)
        {
            element.SetValue(TopicProperty, value);
        }

        private static void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so the Help command is never disabled on any element; whether a
            // topic exists is checked only when it runs.
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the help file at the topic attached to the element
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            log.Info("Entering Help_Executed");
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                string topic = FindTopic(element);
                // FindTopic rejects only null and empty strings, so a topic made of spaces passes
                // it and is stopped here.
                if (!String.IsNullOrWhiteSpace(topic))
                {
                    System.Windows.Forms.Help.ShowHelp(sender as System.Windows.Forms.Control, helpFile, System.Windows.Forms.HelpNavigator.Topic, topic);
                }
            }
            log.Info("Exiting Help_Executed");
        }

        private static string FindTopic(DependencyObject element)
        {
            // Reads only the element's own value, not its ancestors'; a null element or an unset
            // or empty Topic yields null.
            if (element != null)
            {
                string topic = GetTopic(element);
                if (!String.IsNullOrEmpty(topic))
                {
                    return topic;
                }
            }
            return null;
        }
    }
}
