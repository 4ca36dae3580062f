/*
 * Animates a face from the sound playing on AS. Each frame AnalyzeSound measures loudness and the
 * dominant frequency, and loudness opens blend shape 0 directly. The smoothed change in pitch
 * drives blend shape 1 when falling and shape 2 when rising, scaled by smoothed volume. Blend
 * shape 3 is a blink started at random.
 */
using UnityEngine;
using System.Collections;

public class CharacterTalker : MonoBehaviour {
    public AudioSource AS;
    int qSamples = 1024;
    float rmsValue;
    float dbValue;
    float refValue = 0.1f;
    float threshold = 0.02f;
    SkinnedMeshRenderer SMR;
    float[] samples;
    float pitchValue;
    float[] spectrum;
    float fSample;
    float VPitch;
    float VFinalPitch;
    float OldPitch;
    float SmoothVolume;
    // Use this for initialization
    void Start() {
        samples = new float[qSamples];
        spectrum = new float[qSamples];
        fSample = AudioSettings.outputSampleRate;
        SMR = GetComponent<SkinnedMeshRenderer>();
    }

    // Update is called once per frame
    void Update() {
        AnalyzeSound();
        // Pitch tracking only advances while there is sound, so silence keeps the previous pitch
        // trend instead of reading it as a drop to 0.
        if (rmsValue > 0) {
            VPitch += pitchValue - OldPitch;

            VPitch = Mathf.Clamp(VPitch, -100, 100);
            // Each frame closes a third of the gap, and the volume below closes a fifth, so both
            // lag slightly behind the sound.
            VFinalPitch += (VPitch - VFinalPitch) / 3;
            OldPitch = pitchValue;
        }
        SMR.SetBlendShapeWeight(0, rmsValue * 100);
        SmoothVolume += (rmsValue - SmoothVolume) / 5;
        if (VFinalPitch < 0) {
            SMR.SetBlendShapeWeight(1, SmoothVolume * Mathf.Abs(VFinalPitch) * 8);
            SMR.SetBlendShapeWeight(2, 0);
        } else {
            SMR.SetBlendShapeWeight(2, SmoothVolume * Mathf.Abs(VFinalPitch) * 4);
            SMR.SetBlendShapeWeight(1, 0);
        }
        // Integer Random.Range(0, 60) gives 0..59, so a blink starts on about one frame in 60.
        if (Random.Range(0, 60) == 1)
            StartCoroutine(Blink());
    }

    /// <summary>
    /// Same RMS and decibel calculation as the start of AnalyzeSound, without the spectrum step.
    /// </summary>
    void GetVolume() {
        AS.GetOutputData(samples, 0);
        int i;
        float sum = 0f;
        for (i = 0; i < qSamples; i++) {
            sum += samples[i] * samples[i];
        }
        rmsValue = Mathf.Sqrt(sum / qSamples);
        dbValue = 20f * Mathf.Log10(rmsValue / refValue);
        if (dbValue < -160) {
            dbValue = -160;
        }
    }
    /// <summary>
    /// The weight rises to at least 100 at 1200 per second, about 0.083 s, then falls back to 0 or
    /// below at the same rate.
    /// </summary>
    IEnumerator Blink() {
        float EyePos = 0;
        while (EyePos < 100) {
            EyePos += Time.deltaTime * 1200;
            SMR.SetBlendShapeWeight(3, EyePos);
            yield return new WaitForEndOfFrame();
        }
        while (EyePos > 0) {
            EyePos -= Time.deltaTime * 1200;
            SMR.SetBlendShapeWeight(3, EyePos);
            yield return new WaitForEndOfFrame();
        }
    }
    void AnalyzeSound() {
        AS.GetOutputData(samples, 0);
        int i;
        // get RMS  
        float sum = 0f;
        for (i = 0; i < qSamples; i++) {
            sum += samples[i] * samples[i];
        }
        rmsValue = Mathf.Sqrt(sum / qSamples);
        // Decibels are relative to refValue. Silence gives Log10(0), negative infinity, so the
        // value is floored at -160.
        dbValue = 20f * Mathf.Log10(rmsValue / refValue);
        if (dbValue < -160) {
            dbValue = -160;
        }

        //get sound spectrum  

        AS.GetSpectrumData(spectrum, 0, FFTWindow.BlackmanHarris);
        float maxV = 0;
        int maxN = 0;
        for (i = 0; i < qSamples; i++) { // find max   
            // Only bins above threshold count; with none, maxN stays 0 and the pitch is 0.
            if (spectrum[i] > maxV && spectrum[i] > threshold) {
                maxV = spectrum[i];
                maxN = i; // maxN is the index of max  
            }
        }
        float freqN = maxN;
        // pass the index to a float variable  
        if (maxN > 0 && maxN < qSamples - 1) { // interpolate index using neighbours    
            var dL = spectrum[maxN - 1] / spectrum[maxN];
            var dR = spectrum[maxN + 1] / spectrum[maxN];
            freqN += 0.5f * (dR * dR - dL * dL);
        }
        // Bins span 0 to half the sample rate. At 48000 Hz each of the 1024 bins is 23.4375 Hz
        // wide, so bin 10 is 234.375 Hz.
        pitchValue = freqN * (fSample / 2) / qSamples; // convert index to frequency  
    }
}
