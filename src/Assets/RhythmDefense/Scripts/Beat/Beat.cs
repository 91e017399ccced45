namespace Assets.RhythmDefense.Scripts.Beat
{
	/// <summary>
	/// Note lengths in seconds from the BPM, and how far SongTime is into the current note of each
	/// length. At 120 BPM a quarter note lasts 0.5 s and a whole note, one bar, 2 s.
	/// </summary>
	public class Beat : IBeat
	{
		public float BPM { get; set; }
		public float SongTime { get; set; }
		public float SongDuration { get; set; }

		public float QuarterNoteTime
		{
			get { return 60f/BPM; }
		}

		public float QuarterAdvance
		{
			get { return SongTime%QuarterNoteTime; }
		}

		public float HalfNoteTime
		{
			get { return QuarterNoteTime*2; }
		}

		public float HalfAdvance
		{
			get { return SongTime%HalfNoteTime; }
		}

		public float WholeNoteTime
		{
			get { return QuarterNoteTime*4; }
		}

		public float WholeAdvance
		{
			get { return SongTime%WholeNoteTime; }
		}

		public float EighthNoteTime
		{
			get { return QuarterNoteTime/2; }
		}

		public float EighthAdvance
		{
			get { return SongTime%EighthNoteTime; }
		}

		public float SixteenthNoteTime
		{
			get { return QuarterNoteTime/4; }
		}

		public float SixteenthAdvance
		{
			get { return SongTime%SixteenthNoteTime; }
		}

		public float HalfFromNow
		{
			get { return SongTime + HalfNoteTime; }
		}

		public float QuarterFromNow
		{
			get { return SongTime + QuarterNoteTime; }
		}
	}
}
