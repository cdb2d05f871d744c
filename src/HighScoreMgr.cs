using System.Windows.Forms;

namespace ZalraNix
{
	/// <summary>
	/// Keeps the five best results, best first, persisted under the given registry key; every
	/// change is written back at once. higherIsBetter is true for points and false for times.
	/// </summary>
	public class HighScoreMgr
	{
		private const int MAX_SCORES = 5;
		private const string NUM_SCORES = "NumScores";
		private const string SCORE_NAME = "Name{0}";
		private const string SCORE_VALUE = "Score{0}";

		private bool higherIsBetter;
		private string registryKey;
		private string scoreFormat;
		private string title;

		private int numScores;
		private string[] names = new string[MAX_SCORES];
		private int[] scores = new int[MAX_SCORES];

		public HighScoreMgr(bool higherIsBetter, string regKey, string scoreFormat, string title)
		{
			this.higherIsBetter = higherIsBetter;
			this.registryKey = regKey;
			this.scoreFormat = scoreFormat;
			this.title = title;
			this.LoadHighScoreValues();
		}

		/// <summary>
		/// Asks for a name and stores the score when it belongs in the list; returns the name typed,
		/// or name unchanged when the score doesn't belong.
		/// </summary>
		public string ReportScoreTotal(int score, string message, string name, Form parentForm)
		{
			int place = this.GetPlaceForScore(score);
			if (place >= MAX_SCORES)
			{
				return name;
			}

			HighScoreNameForm nameForm = new HighScoreNameForm(message, string.Format(this.scoreFormat, score), name);
			Dialogs.ShowDialog(nameForm, parentForm);

			// Read after the modal dialog returns, once the player has typed the name.
			string newName = nameForm.PlayerName;

			// move the lower entries down one place, dropping the last one when the list is full
			for (int i = System.Math.Min(this.numScores, MAX_SCORES - 1); i > place; i--)
			{
				this.names[i] = this.names[i - 1];
				this.scores[i] = this.scores[i - 1];
			}
			this.names[place] = newName;
			this.scores[place] = score;

			if (this.numScores < MAX_SCORES)
			{
				this.numScores ++;
			}

			// store values back to registry
			this.SaveHighScoreValues();

			return newName;
		}

		public void ViewHighScoreList(Form parentForm)
		{
			string[] displayScores = new string[this.numScores];
			for (int i = 0; i < this.numScores; i++)
			{
				displayScores[i] = string.Format(this.scoreFormat, this.scores[i]);
			}

			HighScoreForm scoreForm = new HighScoreForm(this.title, this.names, displayScores);
			Dialogs.ShowDialog(scoreForm, parentForm);
		}

		/// <summary>
		/// The place a score would take, or MAX_SCORES when it doesn't beat the last of a full list.
		/// A score equal to one already listed goes below it.
		/// </summary>
		private int GetPlaceForScore(int score)
		{
			for (int i = 0; i < this.numScores; i++)
			{
				if ((this.higherIsBetter && score > this.scores[i]) || (!this.higherIsBetter && score < this.scores[i]))
				{
					return i;
				}
			}

			return this.numScores;
		}

		private void LoadHighScoreValues()
		{
			this.numScores = System.Math.Min(Utility.ReadIntFromRegistry(this.registryKey, NUM_SCORES, 0), MAX_SCORES);

			for (int i = 0; i < this.numScores; i++)
			{
				this.names[i] = Utility.ReadStringFromRegistry(this.registryKey, string.Format(SCORE_NAME, i), string.Empty);
				this.scores[i] = Utility.ReadIntFromRegistry(this.registryKey, string.Format(SCORE_VALUE, i), 0);
			}
		}

		private void SaveHighScoreValues()
		{
			Utility.WriteIntToRegistry(this.registryKey, NUM_SCORES, this.numScores);

			for (int i = 0; i < this.numScores; i++)
			{
				Utility.WriteStringToRegistry(this.registryKey, string.Format(SCORE_NAME, i), this.names[i]);
				Utility.WriteIntToRegistry(this.registryKey, string.Format(SCORE_VALUE, i), this.scores[i]);
			}
		}
	}
}
