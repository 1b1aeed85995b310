using TimeProvider = Elravan.Common.TimeProvider;

namespace Tests.Gameplay {
	/// <summary>A server clock the test moves by hand.</summary>
	public class TestClock : TimeProvider {
		public long Now = 1500000000000;

		protected override long GetLocalTime() {
			return Now;
		}
	}
}
