using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Design.Categories;
using Polenter.Services;
using Tasks.Commands;
using Xunit;

namespace Reminder.Tests
{
    public class CategoryTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void CreateCategoryStoresTheNameAndColourUnderTheNextId()
        {
            var sync = TestApp.OpenNewDatabase();
            var handler = AppServices.Instance.GetService<TaskCommandHandler>();
            int highest = sync.GetCategories().Max(c => c.Id);

            Polenter.DesktopReminder.Model.Category created;
            using (new DialogAnswer<CategoryEditXtraForm>(f =>
            {
                Field<TextEdit>(f, "nameEdit").Text = "Garden";
                Field<SimpleButton>(f, "colorButton").BackColor = Color.Green;
                Field<SimpleButton>(f, "okButton").PerformClick();
            }))
            {
                created = handler.CreateCategory();
            }

            Assert.NotNull(created);
            Assert.Equal(highest + 1, created.Id);
            Assert.Equal("Garden", created.DisplayName);
            Assert.Equal(Color.Green.ToArgb(), created.Color);
        }
    
        [Fact]
        public void Explore()
        {
            var sync = TestApp.OpenNewDatabase();
            var handler = AppServices.Instance.GetService<TaskCommandHandler>();
            using (new DialogAnswer<CategoryEditXtraForm>(f =>
            {
                Field<TextEdit>(f, "nameEdit").Text = "Renamed";
                Field<SimpleButton>(f, "colorButton").BackColor = Color.Red;
                Field<SimpleButton>(f, "okButton").PerformClick();
            }))
            {
                Assert.True(handler.EditCategory(2));
            }
            var c = sync.GetCategories().First(x => x.Id == 2);
            Assert.Equal("Renamed", c.DisplayName);
            Assert.Equal(Color.Red.ToArgb(), c.Color);
            int highest = sync.GetCategories().Max(x => x.Id);
            using (var a = new MessageBoxAnswer(DialogResult.Yes))
            {
                Assert.True(handler.DeleteCategory(highest));
                Assert.True(a.Answered);
            }
            Assert.DoesNotContain(sync.GetCategories(), x => x.Id == highest);
            Polenter.DesktopReminder.Model.Category created;
            using (new DialogAnswer<CategoryEditXtraForm>(f => Field<SimpleButton>(f, "okButton").PerformClick()))
            {
                created = handler.CreateCategory();
            }
            Assert.Equal(highest + 1, created.Id);
        }
    }

    internal sealed class MessageBoxAnswer : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        public bool Answered { get; private set; }

        public MessageBoxAnswer(DialogResult answer)
        {
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (form == null || Answered) return;
                Answered = true;
                timer.Stop();
                form.DialogResult = answer;
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
