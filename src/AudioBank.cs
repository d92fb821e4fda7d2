using Microsoft.Xna.Framework.Audio;

namespace BouncyCatIsBouncy
{
	/// <summary>
	/// One XACT project: the engine reads the settings file, and the wave bank and sound bank
	/// register with it. Update pumps the engine, so it must run once a frame.
	/// </summary>
	class AudioBank
	{
		AudioEngine m_engine;
		WaveBank m_waveBank;
		SoundBank m_soundBank;

		public AudioBank(string engine, string wave, string sound)
		{
			m_engine = new AudioEngine(engine);
			m_waveBank = new WaveBank(m_engine, wave);
			m_soundBank = new SoundBank(m_engine, sound);
		}

		public void PlayCue(string name)
		{
			m_soundBank.PlayCue(name);
		}

		public void Update()
		{
			m_engine.Update();
		}
	}
}
