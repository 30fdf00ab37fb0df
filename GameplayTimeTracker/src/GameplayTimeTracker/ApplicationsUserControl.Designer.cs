namespace GameplayTimeTracker
{
    partial class ApplicationsUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        ApplicationGroupsListUserControl applicationGroupsList;
        ApplicationsListUserControl applicationsList;

        #region Component Designer generated code

        /// <summary>
        /// Initializes the GUI components.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("WinForms Designer", "VS")]
        private void InitializeComponent()
        {
            applicationGroupsList = new ApplicationGroupsListUserControl();
            applicationsList = new ApplicationsListUserControl();
            SuspendLayout();
            // 
            // applicationGroupsList
            // 
            applicationGroupsList.Dock = System.Windows.Forms.DockStyle.Fill;
            applicationGroupsList.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            applicationGroupsList.Location = new System.Drawing.Point(5, 5);
            applicationGroupsList.Name = "applicationGroupsList";
            applicationGroupsList.Padding = new System.Windows.Forms.Padding(5);
            applicationGroupsList.Size = new System.Drawing.Size(790, 590);
            applicationGroupsList.TabIndex = 21;
            // 
            // applicationsList
            // 
            applicationsList.Dock = System.Windows.Forms.DockStyle.Fill;
            applicationsList.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            applicationsList.Location = new System.Drawing.Point(5, 5);
            applicationsList.Name = "applicationsList";
            applicationsList.Padding = new System.Windows.Forms.Padding(5);
            applicationsList.Size = new System.Drawing.Size(790, 590);
            applicationsList.TabIndex = 22;
            applicationsList.Visible = false;
            // 
            // ApplicationsUserControl
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(applicationGroupsList);
            Controls.Add(applicationsList);
            Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            Name = "ApplicationsUserControl";
            Padding = new System.Windows.Forms.Padding(5);
            Size = new System.Drawing.Size(800, 600);
            ResumeLayout(false);
        }

        #endregion
    }
}
