namespace Polenter.DesktopReminder.Design.Categories
{
    public partial class DeleteCategoryConfirmationXtraForm
    {
        /// <summary>
        /// The category and the categories offered as the tasks' new home are read from the
        /// caller's unit of work, which also carries out the chosen action.
        /// </summary>
        public DeleteCategoryConfirmationXtraForm(Polenter.DesktopReminder.Model.Category category, int itemCount, DevExpress.Xpo.UnitOfWork unitOfWork)
        {
            this.category = category;
            this.itemCount = itemCount;
            this.session = unitOfWork;
            InitializeComponent();
        }
    }
}
