/*
 * Shows a connection's requests in a grid, with a raw inspector below that follows the grid's
 * current row. The grid is bound to bsRequestDetails only in LoadOptions, so LoadOptions has to
 * run before LoadConnectionView for any rows to appear. LoadConnectionView then fills the binding
 * source from the connection's Requests. SaveOptions writes the grid layout back into the same
 * options object that LoadOptions read. Double-clicking a row or choosing View detail asks the
 * main form's inspectors to select that request.
 */
using System;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Business;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    public partial class FreRequestInspector : FreBaseInspector
    {
        /// <summary>
        /// Null when the grid is empty or has no current row, and also when the bound item is not a
        /// RequestConnectionView, because the cast uses `as`.
        /// </summary>
        public RequestConnectionView CurrentRequestDetail
        {
            get
            {
                if (dvRequestDetails.Rows.Count == 0 || dvRequestDetails.CurrentRow == null)
                {
                    return null;
                }

                return dvRequestDetails.CurrentRow.DataBoundItem as RequestConnectionView;
            }
        }

        public FreRequestInspector()
        {
        }

        /// <summary>
        /// Runs each time the menu opens, so the states always match the row that is current at
        /// that moment.
        /// </summary>
        private void cmRequestDetails_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mnuSave.Enabled = CurrentRequestDetail != null;
            mnuViewDetail.Enabled = CurrentRequestDetail != null;

            mnuSepViewDetail.Visible = Manager.Core.IsProEdition;
            mnuSepSave.Visible = Manager.Core.IsProEdition;
            mnuViewDetail.Visible = Manager.Core.IsProEdition;
        }

        /// <summary>
        /// The current request is passed on even when it is null, so the lower pane is cleared when
        /// the grid empties.
        /// </summary>
        private void dvRequestDetails_CurrentCellChanged(object sender, EventArgs e)
        {
            FreRawInspector.LoadConnectionView(CurrentRequestDetail);
        }

        private void dvRequestDetails_DoubleClick(object sender, EventArgs e)
        {
            Navigate();
        }

        private void mnuViewDetails_Click(object sender, EventArgs e)
        {
            Navigate();
        }

        /// <summary>
        /// Shared by the double-click and the menu handler; with no current request it does
        /// nothing.
        /// </summary>
        private void Navigate()
        {
            if (CurrentRequestDetail == null)
            {
                return;
            }

            Manager.Core.FrmMain.FreInspectors.SelectRequest(CurrentRequestDetail.RequestID);
        }

        /// <summary>
        /// The base step runs first, then the designer creates the controls; the grid helper must
        /// come after, because before InitializeComponent the dvRequestDetails field is null.
        /// </summary>
        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();

            InitializeComponent();
            GuiHelper.InitializeDataGridView(dvRequestDetails);
        }

        public override void LoadConnectionView(ConnectionView aConnectionView)
        {
            base.LoadConnectionView(aConnectionView);

            // A null view and a view that does not keep all data both end with an empty list
            // rather than stale rows.
            if (aConnectionView == null)
            {
                bsRequestDetails.DataSource = null;
                return;
            }

            // Unless all data is kept, the grid lists no request.
            if (aConnectionView.KeepData != KeepData.All)
            {
                bsRequestDetails.DataSource = null;
                return;
            }

            // Analyse runs before Requests is read for binding.
            aConnectionView.Analyse();
            // Emptied first: Mono's grid keeps the old position on a list swap and fails on a
            // shorter list.
            bsRequestDetails.DataSource = null;
            bsRequestDetails.DataSource = aConnectionView.Requests;
        }

        public override void LoadOptions()
        {
            GuiHelper.InitializeConnectionViewDataGrid(dvRequestDetails, Manager.Core.Options.RequestDetailsDataGridInfos);
            // Runs after the columns are set up from the options, so the Columns menu lists the
            // configured visibility.
            GuiHelper.LoadVisibleColumnsInMenuStrip(dvRequestDetails, mnuRequestDetailsColumns);

            // The data source is bound after the columns are configured from the options.
            // Typed before binding: Mono's grid maps its columns to the item properties it sees
            // then.
            bsRequestDetails.DataSource = typeof(RequestConnectionView);
            dvRequestDetails.DataSource = bsRequestDetails;

            FreRawInspector.LoadOptions();
        }

        public override void SaveOptions()
        {
            Manager.Core.Options.RequestDetailsDataGridInfos.SaveFromGrid(dvRequestDetails);
        }

        public override void SetControlStates()
        {
            // The base states are applied first, then the embedded raw inspector's.
            base.SetControlStates();
            FreRawInspector.SetControlStates();
        }
    }
}
