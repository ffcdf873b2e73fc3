// Stand-in for two DevExpress namespaces that the program's files import but from which they use no type
// (DevExpress.XtraGrid.Views.BandedGrid, DevExpress.XtraScheduler.Commands): each holds one empty
// internal placeholder so that the imports resolve.
namespace DevExpress.XtraGrid.Views.BandedGrid { internal class __Dummy_DevExpress_XtraGrid_Views_BandedGrid {} }
namespace DevExpress.XtraScheduler.Commands { internal class __Dummy_DevExpress_XtraScheduler_Commands {} }
