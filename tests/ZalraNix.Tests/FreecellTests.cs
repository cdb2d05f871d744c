/*
 * Checks FreecellForm's deal, move rules, automatic finish and win and loss totals by reaching its
 * private handlers and fields through Field and Call. EmptyGame starts a game and then clears all
 * eight columns, so a test can lay out only the cards it needs. Card values are zero-based here: 0
 * is the ace and 12 the king. Moves are made through Tap, a lone mouse-up at the centre of a
 * rectangle, or asked of GetMoveAllowed directly through Allowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZalraNix.Freecell;

namespace ZalraNix.Tests
{
	public class FreecellTests : TestBase
	{
		private CardColumn Column(FreecellForm form, int index)
		{
			return (CardColumn) Field<ArrayList>(form, "cardColumnList")[index];
		}

		private Card Home(FreecellForm form, int index)
		{
			return (Card) Field<ArrayList>(form, "homecellList")[index];
		}

		/// <summary>
		/// A single mouse-up is enough: the king test both selects the queen and moves it home with
		/// two of these taps and no mouse-down.
		/// </summary>
		private void Tap(FreecellForm form, Rectangle rect)
		{
			Call(form, "FreecellForm_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0));
		}

		/// <summary>
		/// A started game with empty columns, cells and home piles.
		/// </summary>
		private FreecellForm EmptyGame(MainForm main)
		{
			// The caller owns the returned form and must dispose of it; the tests here do so with
			// using.
			FreecellForm form = new FreecellForm(main);
			Call(form, "startItem_Click", form, EventArgs.Empty);
			// The columns are cleared after startItem_Click on purpose, since starting a game
			// deals cards into them and would undo an earlier clear.
			for (int i = 0; i < 8; i++)
			{
				Column(form, i).ClearCardList();
			}
			return form;
		}

		private bool Allowed(FreecellForm form, int src, FreecellForm.CardLocation srcLocation, int dest, FreecellForm.CardLocation destLocation)
		{
			// The arguments follow the order of GetMoveAllowed's private parameters, and the fifth
			// is 0 in every call made here.
			object[] args = { src, srcLocation, dest, destLocation, 0 };
			return (bool) typeof(FreecellForm).GetMethod("GetMoveAllowed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, args);
		}

		[Fact]
		public void StartNewGameDealsEveryCardOnceInColumnsOfSevenAndSix()
		{
			using (MainForm main = new MainForm())
			using (FreecellForm form = new FreecellForm(main))
			{
				Call(form, "startItem_Click", form, EventArgs.Empty);

				HashSet<string> cards = new HashSet<string>();
				for (int i = 0; i < 8; i++)
				{
					CardColumn column = Column(form, i);
					// Columns 0 to 3 hold seven cards and columns 4 to 7 hold six, so 4 × 7 + 4 ×
					// 6 = 52.
					Assert.Equal(i < 4 ? 7 : 6, column.NumCards);
					for (int j = 0; j < column.NumCards; j++)
					{
						// Each card goes in as a suit-and-value string, so a duplicate would
						// collapse into one entry and leave the count below 52.
						cards.Add(column.GetCard(j).Suit + " " + column.GetCard(j).CardValue);
					}
				}
				Assert.Equal(52, cards.Count);
			}
		}

		[Fact]
		public void TheLastKingGoesHomeByItselfAndWins()
		{
			using (MainForm main = new MainForm())
			using (FreecellForm form = EmptyGame(main))
			using (ModalAnswerer answerer = new ModalAnswerer(DialogResult.No))
			{
				Card.CardSuit[] suits = { Card.CardSuit.CLUB, Card.CardSuit.SPADE, Card.CardSuit.DIAMOND, Card.CardSuit.HEART };
				ArrayList reserved = Field<ArrayList>(form, "reservedHomecellSuitList");
				for (int i = 0; i < 4; i++)
				{
					// Clubs, spades and diamonds stand at 12 (king) and hearts at 10 (jack), so
					// only the hearts queen and king remain to go home.
					Home(form, i).Suit = suits[i];
					Home(form, i).CardValue = suits[i] == Card.CardSuit.HEART ? 10 : 12;
					// The reserved suit of each pile is set to the suit just placed on it, keeping
					// the two lists in agreement.
					reserved[i] = suits[i];
				}
				Column(form, 0).AddCard(Card.CardSuit.HEART, 12);
				Column(form, 2).AddCard(Card.CardSuit.HEART, 11);

				// The queen goes home; the king follows on its own.
				Tap(form, Column(form, 2).Rect);
				// GetCardRect gives the rectangle of home pile 3, the hearts pile, which is the
				// target of the second tap.
				Tap(form, (Rectangle) Call(form, "GetCardRect", 3, FreecellForm.CardLocation.HOME_LIST));
				Assert.Equal(11, Home(form, 3).CardValue);
				// The loop ticks until no animation remains; the king, left as the last card,
				// travels home during these ticks without another tap.
				while (Field<ArrayList>(form, "animationList").Count > 0)
				{
					Call(form, "animationTimer_Tick", form, EventArgs.Empty);
				}

				Assert.Equal(12, Home(form, 3).CardValue);
				// Exactly one dialog reaches the answerer, and the win is counted once under
				// Freecell's NumWins.
				Assert.Equal(1, answerer.Seen.Count);
				Assert.Equal(1, Utility.ReadIntFromRegistry("Freecell", "NumWins", 0));
			}
		}

		[Fact]
		public void CardsMoveOnlyByTheRules()
		{
			using (MainForm main = new MainForm())
			using (FreecellForm form = EmptyGame(main))
			{
				Column(form, 0).AddCard(Card.CardSuit.SPADE, 6);	// black 7
				Column(form, 1).AddCard(Card.CardSuit.HEART, 5);	// red 6
				Column(form, 2).AddCard(Card.CardSuit.DIAMOND, 6);	// red 7
				Column(form, 3).AddCard(Card.CardSuit.CLUB, 7);		// black 8
				Column(form, 4).AddCard(Card.CardSuit.CLUB, 0);		// ace
				Column(form, 5).AddCard(Card.CardSuit.CLUB, 1);		// two
				Column(form, 6).AddCard(Card.CardSuit.HEART, 1);	// two
				FreecellForm.CardLocation list = FreecellForm.CardLocation.CARD_LIST;
				FreecellForm.CardLocation home = FreecellForm.CardLocation.HOME_LIST;

				// With zero-based values, 5 is a six and 6 is a seven: a column move needs the
				// opposite colour and a value one lower.
				Assert.True(Allowed(form, 1, list, 0, list));		// red 6 on black 7
				Assert.False(Allowed(form, 1, list, 2, list));		// red 6 on red 7
				Assert.False(Allowed(form, 1, list, 3, list));		// red 6 on black 8
				Assert.True(Allowed(form, 1, list, 7, list));		// onto an empty column

				// An empty home pile takes only an ace (value 0).
				Assert.False(Allowed(form, 5, list, 0, home));		// a two on an empty home
				Assert.True(Allowed(form, 4, list, 0, home));		// the ace
				// Setting the ace of clubs by hand makes pile 0 a clubs pile, so the two of clubs
				// may follow but the two of hearts may not.
				Home(form, 0).Suit = Card.CardSuit.CLUB;
				Home(form, 0).CardValue = 0;
				Assert.True(Allowed(form, 5, list, 0, home));		// two of clubs on the ace
				Assert.False(Allowed(form, 6, list, 0, home));		// two of hearts on it

				// A tap on a card that can't go there leaves both columns as they were.
				Tap(form, Column(form, 1).Rect);
				// The red 6 onto the red 7 is refused, as Allowed showed, so each column keeps its
				// single card.
				Tap(form, Column(form, 2).Rect);
				Assert.Equal(1, Column(form, 1).NumCards);
				Assert.Equal(1, Column(form, 2).NumCards);
			}
		}

		[Fact]
		public void AResignedGameCountsAsALoss()
		{
			using (MainForm main = new MainForm())
			using (FreecellForm form = new FreecellForm(main))
			using (new ModalAnswerer(DialogResult.Yes))
			{
				// The second start comes while a game is in progress; the Yes answer lets it go
				// ahead and records the first game as a loss.
				Call(form, "startItem_Click", form, EventArgs.Empty);
				Call(form, "startItem_Click", form, EventArgs.Empty);
				Assert.Equal(1, Utility.ReadIntFromRegistry("Freecell", "NumLosses", 0));
			}
		}
	}
}
