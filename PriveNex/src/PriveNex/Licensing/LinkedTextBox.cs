/*
 * A TextBox that acts as one section of a chain of boxes for entering a segmented code, where each
 * box knows the box before it (Last) and the box after it (Next). Text typed past a section's
 * capacity spills into Next. A section that falls below capacity pulls the first character back
 * from Next, so the combined text stays packed from the front. A box is enabled only once the box
 * before it is full, and the key handler carries the caret and deletions across section
 * boundaries. Each box keeps its last accepted text and caret position, so an overflow the chain
 * cannot hold is rolled back.
 */
using System;
using System.Windows.Forms;

namespace PriveNex.Licensing
{
    internal class LinkedTextBox : TextBox
    {
        /// <summary>
        /// Neighbouring sections, which are null at the ends of the chain. Assigning Last through
        /// its property reads that box's text, so the value given there must be non-null.
        /// </summary>
        private LinkedTextBox last = null;
        private LinkedTextBox next = null;
        /// <summary>
        /// Capacity of this section. Changing it through the property also resizes the box.
        /// </summary>
        private int charactersPerSection = 6;
        /// <summary>
        /// Text and caret position recorded at the end of each accepted OnTextChanged. They are
        /// restored when an overflow cannot be placed further down the chain.
        /// </summary>
        private string LastGoodText = "";
        private int LastGoodSelectionPoint = 0;

        public LinkedTextBox()
        {
        }

        public LinkedTextBox Last
        {
            get
            {
                return last;
            }
            set
            {
                last = value;

                //Disable this text box unless the last is full...
                if (last.Text.Length != last.MaxLength)
                {
                    // Here the previous box's MaxLength serves as its capacity. OnTextChanged
                    // enables this box again once the previous box reaches CharactersPerSection.
                    Enabled = false;
                }
            }
        }

        public LinkedTextBox Next
        {
            get { return next; }
            set { next = value; }
        }

        public int CharactersPerSection
        {
            get { return charactersPerSection; }
            set
            {
                charactersPerSection = value;
                // Eight pixels per character, e.g. 6 characters give a width of 48.
                Width = 8 * CharactersPerSection;
            }
        }

        /// <summary>
        /// Clears the tail of the chain first, so every later section is already empty when this
        /// box's text changes. As a result its OnTextChanged has nothing to pull forward and
        /// disables Next.
        /// </summary>
        public void Clear()
        {
            if (Next != null)
            {
                Next.Clear();
            }

            Text = "";
        }

        /// <summary>
        /// Appends every later section, so reading this on the first box yields the whole code
        /// without separators.
        /// </summary>
        public string CompositeText
        {
            get
            {
                if (Next != null)
                {
                    return Text + Next.CompositeText;
                }
                else
                {
                    return Text;
                }
            }
            set
            {
                // Empties this box and the later ones, then puts the whole value in this box.
                // OnTextChanged then strips dashes and spills what fits into the following boxes.
                Clear();
                Text = value;
            }

        }

        /// <summary>
        /// Whether this box and the boxes after it can absorb the given number of extra characters.
        /// Each box keeps whatever room it has and passes the rest on. For example, with 6 per
        /// section, 4 present and 5 incoming, 4 + 5 - 6 = 3 pass to the next box. The last box must
        /// hold everything that reaches it.
        /// </summary>
        protected bool CanFit(int characters)
        {
            if (next == null)
            {
                return characters + Text.Length <= CharactersPerSection;
            }
            else
            {
                characters = Text.Length + characters - CharactersPerSection;

                if (characters <= 0)
                {
                    return true;
                }
                else
                {
                    return next.CanFit(characters);
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Caret position before normalising. It is reapplied at the end, or carried into a
            // later section when it lies past this one.
            int pos = SelectionStart;
            // Uppercases and removes dashes. When this changes the text, the assignment raises
            // TextChanged again and the nested call does the packing on the normalised text.
            Text = Text.ToUpper().Replace("-", "");
            base.OnTextChanged(e);

            SelectionLength = 0;

            //Pull text out of next
            if (Text.Length < CharactersPerSection)
            {
                if (Next != null)
                {
                    if (Next.Text != "")
                    {
                        // Borrows the first character of Next. Setting next.Text fires Next's own
                        // handler, which pulls from its successor, so a gap ripples down the
                        // chain. Appending to Text re-enters this handler until the section is
                        // full or Next is empty.
                        string f = next.Text.Substring(0, 1);
                        int selectionFront = SelectionStart;

                        if (next.Text.Length > 1)
                        {
                            next.Text = next.Text.Substring(1, next.Text.Length - 1);
                        }
                        else
                        {
                            next.Text = "";
                        }
                        Text = Text + f;
                        // Keeps the caret where the user left it rather than at the appended
                        // character.
                        SelectionStart = selectionFront;
                    }
                    else
                    {
                        // An empty Next is disabled while this section is below capacity.
                        Next.Enabled = false;
                    }
                }
            }

            if (Text.Length > CharactersPerSection)
            {
                if (Next != null)
                {
                    // Rejects an overflow the rest of the chain cannot hold by restoring the last
                    // accepted text and caret.
                    if (!Next.CanFit(Text.Length - CharactersPerSection))
                    {
                        Text = LastGoodText;
                        SelectionStart = LastGoodSelectionPoint;
                        return;
                    }

                    // The surplus is prepended to Next, whose handler repeats the same split for
                    // its own successor.
                    string tocut = Text.Substring(CharactersPerSection, Text.Length - CharactersPerSection);
                    Text = Text.Substring(0, CharactersPerSection);
                    next.SelectionStart = 0;
                    next.Text = tocut + next.Text;
                }
                else
                {
                    // The final section has nowhere to spill, so extra characters are rejected.
                    Text = LastGoodText;
                    return;
                }
            }

            if (Text.Length == CharactersPerSection)
            {
                if (Next != null)
                {
                    // A full section enables the next one.
                    Next.Enabled = true;
                }
            }

            if (Text.Length == 0)
            {
                if (Last != null)
                {
                    if (Last.Text.Length != Last.CharactersPerSection)
                    {
                        // An emptied section disables itself unless the previous one is full.
                        Enabled = false;
                    }
                }
            }

            LastGoodText = Text;
            LastGoodSelectionPoint = SelectionStart;


            // A caret beyond this section, e.g. 8 with 6 per section after a paste, is walked
            // forward through the chain.
            if (pos > CharactersPerSection)
            {
                MoveSelectionStart(pos);
            }
            else
            {
                SelectionStart = pos;
            }
        }

        /// <summary>
        /// Subtracts each section's length from the position until it falls inside a section, then
        /// places the caret there and focuses that box. For example, 8 with a full 6-character box
        /// lands at 2 in Next. Past the end of the chain the caret goes to the end of the last box.
        /// </summary>
        protected void MoveSelectionStart(int positions)
        {
            if (positions > Text.Length)
            {
                positions -= Text.Length;

                if (Next != null)
                {
                    Next.MoveSelectionStart(positions);

                }
                else
                {
                    SelectionStart = Text.Length;
                    Focus();
                }
            }
            else
            {
                SelectionStart = positions;

                Focus();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete at the end of a full section removes the first character of Next. The key
                // still reaches the base handler afterwards.
                if (SelectionStart == CharactersPerSection)
                {
                    if (Next != null)
                    {
                        if (Next.Text.Length != 0)
                        {
                            Next.Text = Next.Text.Substring(1, next.Text.Length - 1);
                        }
                    }
                }
            }

            if (e.KeyCode == Keys.Back)
            {
                // Backspace at the very start removes the previous section's last character and
                // moves focus there. The key is not passed to the base handler.
                if (SelectionStart == 0 && (SelectionLength == 0))
                {
                    if (Last != null)
                    {
                        Last.Text = Last.Text.Substring(0, Last.Text.Length - 1);

                        Last.SelectionStart = Last.Text.Length;
                        Last.SelectionLength = 0;
                        Last.Focus();

                    }

                    return;
                }
            }

            if (e.KeyCode == Keys.Right)
            {
                // Right arrow at the end of a full section jumps to the start of Next.
                if ((SelectionStart == Text.Length) && (Text.Length == CharactersPerSection))
                {
                    if (Next != null)
                    {
                        Next.SelectionStart = 0;
                        Next.SelectionLength = 0;
                        Next.Focus();
                        return;
                    }
                }
            }

            if (e.KeyCode == Keys.Left)
            {
                // Left arrow at the start jumps to the end of Last.
                if (SelectionStart == 0)
                {
                    if (Last != null)
                    {
                        Last.SelectionStart = Last.Text.Length;
                        Last.SelectionLength = 0;
                        Last.Focus();
                        return;
                    }
                }
            }

            base.OnKeyDown(e);
        }
    }
}
