namespace Eso2Friends.Friends
{
    partial class AddFriend
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _FriendNameLabel;
        private System.Windows.Forms.TextBox _friendName;
        private System.Windows.Forms.Button _ok;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.ErrorProvider _errorProvider;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFriend));
            this._FriendNameLabel = new System.Windows.Forms.Label();
            this._friendName = new System.Windows.Forms.TextBox();
            this._ok = new System.Windows.Forms.Button();
            this._cancel = new System.Windows.Forms.Button();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _FriendNameLabel
            // 
            this._FriendNameLabel.AccessibleDescription = null;
            this._FriendNameLabel.AccessibleName = null;
            resources.ApplyResources(this._FriendNameLabel, "_FriendNameLabel");
            this._errorProvider.SetError(this._FriendNameLabel, resources.GetString("_FriendNameLabel.Error"));
            this._FriendNameLabel.Font = null;
            this._errorProvider.SetIconAlignment(this._FriendNameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FriendNameLabel.IconAlignment"))));
            this._errorProvider.SetIconPadding(this._FriendNameLabel, ((int)(resources.GetObject("_FriendNameLabel.IconPadding"))));
            this._FriendNameLabel.Name = "_FriendNameLabel";
            // 
            // _friendName
            // 
            this._friendName.AccessibleDescription = null;
            this._friendName.AccessibleName = null;
            resources.ApplyResources(this._friendName, "_friendName");
            this._friendName.BackgroundImage = null;
            this._errorProvider.SetError(this._friendName, resources.GetString("_friendName.Error"));
            this._friendName.Font = null;
            this._errorProvider.SetIconAlignment(this._friendName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_friendName.IconAlignment"))));
            this._errorProvider.SetIconPadding(this._friendName, ((int)(resources.GetObject("_friendName.IconPadding"))));
            this._friendName.Name = "_friendName";
            this._friendName.Validated += new System.EventHandler(this.OnFriendNameValidated);
            // 
            // _ok
            // 
            this._ok.AccessibleDescription = null;
            this._ok.AccessibleName = null;
            resources.ApplyResources(this._ok, "_ok");
            this._ok.BackgroundImage = null;
            this._errorProvider.SetError(this._ok, resources.GetString("_ok.Error"));
            this._ok.Font = null;
            this._errorProvider.SetIconAlignment(this._ok, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ok.IconAlignment"))));
            this._errorProvider.SetIconPadding(this._ok, ((int)(resources.GetObject("_ok.IconPadding"))));
            this._ok.Name = "_ok";
            this._ok.UseVisualStyleBackColor = true;
            this._ok.Click += new System.EventHandler(this.OnOK);
            // 
            // _cancel
            // 
            this._cancel.AccessibleDescription = null;
            this._cancel.AccessibleName = null;
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.BackgroundImage = null;
            this._cancel.CausesValidation = false;
            this._errorProvider.SetError(this._cancel, resources.GetString("_cancel.Error"));
            this._cancel.Font = null;
            this._errorProvider.SetIconAlignment(this._cancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_cancel.IconAlignment"))));
            this._errorProvider.SetIconPadding(this._cancel, ((int)(resources.GetObject("_cancel.IconPadding"))));
            this._cancel.Name = "_cancel";
            this._cancel.UseVisualStyleBackColor = true;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            resources.ApplyResources(this._errorProvider, "_errorProvider");
            // 
            // AddFriend
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this._cancel);
            this.Controls.Add(this._ok);
            this.Controls.Add(this._friendName);
            this.Controls.Add(this._FriendNameLabel);
            this._errorProvider.SetError(this, resources.GetString("$this.Error"));
            this.Font = null;
            this._errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "AddFriend";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
