namespace BouncyCatIsBouncy
{
	/// <summary>
	/// All three members have empty bodies, so their arguments are accepted and ignored.
	/// </summary>
	class AudioBank
	{
		public AudioBank(string engine, string wave, string sound)
		{}

		public void PlayCue(string name)
		{}

		public void Update()
		{}
	}
}
