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
		/// The constructor writes _r directly, so a negative v1 is stored without the check in the
		/// r setter.
		/// </summary>
		public Polar (float v1, float v2)
		{
			_r = v1;
			angle = v2;
		}


	}
}
