namespace MilaDor
{
	public struct Polar
	{
		private float _r;
		public float r {
			get{ return _r;}
			set{ if(value<0)
					throw new MilaDorExceptions ("Value is not valid");
				_r = value;
			}
		}
		public float angle;
		/// <summary>
		/// The constructor writes _r directly, so a negative r is stored without the check in the
		/// r setter.
		/// </summary>
		public Polar (float r, float angle)
		{
			_r = r;
			this.angle = angle;
		}


	}
}
