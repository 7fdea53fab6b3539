/*
 * Shared test plumbing: reflection helpers that reach non-public members anywhere up the
 * inheritance chain, and an appSettings override installed into ConfigurationManager. It also
 * builds solid-colour I420 frames and fresh scenes, and provides ModalAnswer, which answers
 * dialogs from a timer inside their modal loop. Parallel test runs are switched off for the
 * assembly because the scene manager, the config system and the open-form list are process-wide.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Internal;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using BIMS_GlobalSTR;
using BIMS_SCENE;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BIMS_SceneControls.Tests
{
    /// <summary>
    /// 测试辅助：调用非公开成员、构造帧与场景、应答模态窗口
    /// </summary>
    static class TestHelper
    {
        /// <summary>
        /// Covers private and static members. The lookups add DeclaredOnly for each type, and
        /// walking BaseType finds inherited private members.
        /// </summary>
        const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Call(object obj, string name, params object[] args)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                // Matches by name and argument count only; among overloads with the same count,
                // the first one returned is used.
                MethodInfo m = t.GetMethods(ALL | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(obj, args);
            }
            throw new MissingMethodException(name);
        }

        public static object Field(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, ALL | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(obj);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Sets a static field declared on t, so the target object is null.
        /// </summary>
        public static void SetStatic(Type t, string name, object value)
        {
            t.GetField(name, ALL).SetValue(null, value);
        }

        //改写appSettings（空值即缺省）：以AppSettingsOverride代替配置系统
        public static void SetAppSetting(string key, string value)
        {
            // The config system sits in a private static field whose name differs between
            // runtimes, so both names are tried.
            FieldInfo f = typeof(ConfigurationManager).GetField("configSystem", ALL) ?? typeof(ConfigurationManager).GetField("s_configSystem", ALL);
            // The wrapper is installed once; later calls find it in place and only change its
            // Settings.
            AppSettingsOverride over = f.GetValue(null) as AppSettingsOverride;
            if (over == null)
            {
                over = new AppSettingsOverride((IInternalConfigSystem)f.GetValue(null));
                f.SetValue(null, over);
            }
            over.Settings[key] = value;
        }

        class AppSettingsOverride : IInternalConfigSystem
        {
            readonly IInternalConfigSystem m_inner;
            public readonly NameValueCollection Settings;

            public AppSettingsOverride(IInternalConfigSystem inner)
            {
                m_inner = inner;
                // Starts from a copy of the current appSettings, so keys that are not overridden
                // keep their configured values.
                Settings = new NameValueCollection(ConfigurationManager.AppSettings);
            }

            /// <summary>
            /// Only the appSettings section comes from Settings. Every other section, and every
            /// refresh, goes to the wrapped system.
            /// </summary>
            public object GetSection(string name) { return name == "appSettings" ? Settings : m_inner.GetSection(name); }
            public void RefreshConfig(string name) { m_inner.RefreshConfig(name); }
            public bool SupportsUserConfig { get { return m_inner.SupportsUserConfig; } }
        }

        /// <summary>
        /// Builds a uniform I420 frame: w*h Y bytes, then a quarter of that for U and a quarter for
        /// V. For 4x2, indices 0-7 are Y, 8-9 are U and 10-11 are V.
        /// </summary>
        public static byte[] I420(int w, int h, byte y, byte u, byte v)
        {
            byte[] data = new byte[w * h * 3 / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = i < w * h ? y : (i < w * h * 5 / 4 ? u : v);
            return data;
        }

        public static Bitmap Paint(Control c)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            // Renders through the control's own painting, so the bitmap includes everything the
            // control draws.
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }

        /// <summary>
        /// The thresholds leave room for conversion rounding, and green accepts a darker main
        /// channel than red.
        /// </summary>
        public static bool IsRed(Color c) { return c.R > 230 && c.G < 30 && c.B < 30; }
        public static bool IsGreen(Color c) { return c.G > 100 && c.R < 30 && c.B < 30; }

        //新建场景（进程内唯一的场景管理器先清空）
        public static SceneView[] NewScene(int sceneID, GSTR_eVACoreRuleType type, params int[] viewIDs)
        {
            SceneManager manager = SceneManager.CreateInstance();
            manager.Scene_Dic.Clear();
            Scene scene = new Scene();
            // Each view gets the scene ID and the rule type. The tests index the returned array in
            // the order the IDs were given.
            foreach (int id in viewIDs) scene.ViewsDic.Add(id, new SceneView(sceneID, id, type));
            manager.Scene_Dic.Add(sceneID, scene);
            return scene.ViewsDic.Values.Cast<SceneView>().ToArray();
        }

        public static void Mouse(Control c, string evt, MouseButtons b, int x, int y)
        {
            // Invokes a protected mouse handler directly with one click and no wheel delta.
            Call(c, evt, new MouseEventArgs(b, 1, x, y, 0));
        }
    }

    /// <summary>
    /// 在模态循环中应答窗口：记录消息框文字并按Answer回答；其他窗口交给OnForm
    /// </summary>
    class ModalAnswer : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public Action<Form> OnForm = null;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread's message loop, which keeps running inside
        /// ShowDialog. This lets it answer a dialog opened by the code under test.
        /// </summary>
        readonly Timer m_timer = new Timer() { Interval = 30 };

        public ModalAnswer()
        {
            m_timer.Tick += delegate
            {
                // Takes a snapshot first, because setting DialogResult closes forms and changes
                // Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Message boxes are recognised by type name, and their text is read from the
                    // private msgbox_text field.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)TestHelper.Field(f, "msgbox_text"));
                        // Setting DialogResult on a modal form ends its ShowDialog with that
                        // result.
                        f.DialogResult = Answer;
                    }
                    else if (f.Modal && OnForm != null)
                    {
                        // Other modal windows go to OnForm on every tick until they close.
                        OnForm(f);
                    }
                }
            };
            m_timer.Start();
        }

        /// <summary>
        /// All recorded message texts joined with |, for a single assertion.
        /// </summary>
        public string All { get { return string.Join("|", Messages); } }

        public void Dispose()
        {
            // Disposing the timer stops any further answers.
            m_timer.Dispose();
        }
    }
}
