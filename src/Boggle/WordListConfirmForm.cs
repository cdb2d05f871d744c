/*
 * A dialog that puts the caller's words in a valid list and lets the user move single entries
 * between the valid and invalid lists. On closing, whatever remains in the valid list is copied
 * into returnWordList, so GetValidWordsList returns an empty list until the form has closed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalraNix.Boggle
{
  public class WordListConfirmForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ListBox validWordListBox;
    private System.Windows.Forms.ListBox invalidWordListBox;
    private System.Windows.Forms.Button moveToInvalidListButton;
    private System.Windows.Forms.Button moveToValidListButton;
    
    /// <summary>
    /// This list is filled only by the Closing handler.
    /// </summary>
    private ArrayList returnWordList;

    public WordListConfirmForm( ArrayList wordList )
    {
      InitializeComponent();

      returnWordList = new ArrayList();

      for( int i = 0; i < wordList.Count; ++i )
      {
        validWordListBox.Items.Add( wordList[i] );
      }

      if( validWordListBox.Items.Count > 0 )
      {
        // Preselecting the first word lets the move button act at once.
        validWordListBox.SelectedIndex = 0;
      }

      UpdateButtonStates();
    }

    public ArrayList GetValidWordsList()
    {
      return returnWordList;
    }

    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );
    }


    private void InitializeComponent()
    {
      this.validWordListBox = new System.Windows.Forms.ListBox();
      this.label1 = new System.Windows.Forms.Label();
      this.invalidWordListBox = new System.Windows.Forms.ListBox();
      this.moveToInvalidListButton = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.moveToValidListButton = new System.Windows.Forms.Button();
      // 
      // validWordListBox
      // 
      this.validWordListBox.Location = new System.Drawing.Point(7, 60);
      this.validWordListBox.Size = new System.Drawing.Size(106, 128);
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font( "Comic Sans MS", 9F, System.Drawing.FontStyle.Regular );
      this.label1.Location = new System.Drawing.Point(8, 2);
      this.label1.Size = new System.Drawing.Size(224, 36);
      this.label1.Text = "Move any invalid words to the Invalid Words list and click OK when done.";
      // 
      // invalidWordListBox
      // 
      this.invalidWordListBox.Location = new System.Drawing.Point(130, 60);
      this.invalidWordListBox.Size = new System.Drawing.Size(106, 128);
      // 
      // moveToInvalidListButton
      // 
      this.moveToInvalidListButton.Location = new System.Drawing.Point(7, 191);
      this.moveToInvalidListButton.Size = new System.Drawing.Size(106, 22);
      this.moveToInvalidListButton.Text = "Move Word ->";
      this.moveToInvalidListButton.Click += new System.EventHandler(this.moveToInvalidListButton_Click);
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font( "Comic Sans MS", 9F, System.Drawing.FontStyle.Bold );
      this.label2.Location = new System.Drawing.Point(7, 41);
      this.label2.Text = "Valid words";
      // 
      // label3
      // 
      this.label3.Font = new System.Drawing.Font( "Comic Sans MS", 9F, System.Drawing.FontStyle.Bold );
      this.label3.Location = new System.Drawing.Point(130, 41);
      this.label3.Text = "Invalid words";
      // 
      // moveToValidListButton
      // 
      this.moveToValidListButton.Location = new System.Drawing.Point(130, 191);
      this.moveToValidListButton.Size = new System.Drawing.Size(106, 22);
      this.moveToValidListButton.Text = "<- Move Word";
      this.moveToValidListButton.Click += new System.EventHandler(this.moveToValidListButton_Click);
      // 
      // WordListConfirmForm
      // 
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Controls.Add(this.moveToInvalidListButton);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.validWordListBox);
      this.Controls.Add(this.invalidWordListBox);
      this.Controls.Add(this.moveToValidListButton);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label3);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Text = "Word list";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.WordListConfirmForm_Closing);
    }

    private void moveToInvalidListButton_Click( object sender, System.EventArgs e )
    {
      if( validWordListBox.SelectedIndex != -1)
      {
        int oldIndex = validWordListBox.SelectedIndex;
        object obj = validWordListBox.SelectedItem;

        // Items.Add returns the index the word lands at, which is kept to select it in the target
        // list.
        int newSelect = invalidWordListBox.Items.Add( obj );
        validWordListBox.Items.Remove( obj );

        // The moved word is selected only when the target list had no selection, so an existing
        // selection stays put.
        if(invalidWordListBox.SelectedItem == null)
        {
          invalidWordListBox.SelectedIndex = newSelect;
        }

        // Keeping the old index selects the next word. With [a,b,c], moving b leaves [a,c] and
        // index 1 selects c. Moving c from index 2 leaves [a,b], so the last index, 1, is used.
        if(( oldIndex < validWordListBox.Items.Count ) && ( oldIndex >= 0 ))
        {
          validWordListBox.SelectedIndex = oldIndex;
        }
        else if( validWordListBox.Items.Count > 0 )
        {
          validWordListBox.SelectedIndex = validWordListBox.Items.Count - 1;
        }
        
        UpdateButtonStates();
      }
    }

    private void moveToValidListButton_Click( object sender, System.EventArgs e )
    {
      if( invalidWordListBox.SelectedIndex != -1)
      {
        int oldIndex = invalidWordListBox.SelectedIndex;
        object obj = invalidWordListBox.SelectedItem;

        int newSelect = validWordListBox.Items.Add( obj );
        invalidWordListBox.Items.Remove( obj );

        if(validWordListBox.SelectedItem == null)
        {
          validWordListBox.SelectedIndex = newSelect;
        }

        // This mirrors the valid-list case: the same index is kept, or the last one when the index
        // runs past the end.
        if(( oldIndex < invalidWordListBox.Items.Count ) && ( oldIndex >= 0 ))
        {
          invalidWordListBox.SelectedIndex = oldIndex;
        }
        else if( invalidWordListBox.Items.Count > 0 )
        {
          invalidWordListBox.SelectedIndex = invalidWordListBox.Items.Count - 1;
        }
        
        UpdateButtonStates();
      }
    }


    /// <summary>
    /// A button is enabled only while its source list has entries.
    /// </summary>
    private void UpdateButtonStates()
    {
      moveToInvalidListButton.Enabled = ( validWordListBox.Items.Count > 0 );
      moveToValidListButton.Enabled = ( invalidWordListBox.Items.Count > 0 );
    }

    /// <summary>
    /// Closing fires however the dialog is closed, so the valid words are collected in every case.
    /// </summary>
    private void WordListConfirmForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      for( int i = 0; i < validWordListBox.Items.Count; ++i )
      {
        returnWordList.Add( validWordListBox.Items[i] );
      }
    }

  }
}
