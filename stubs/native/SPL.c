/* Stand-in for the maker's native SPL meter "SPL.dll": a plain one. An instance keeps its sample
 * rate, the power summed over the samples fed to it and their peak, each sample times the gain. */
#include <math.h>
#include <stdlib.h>

typedef struct {
	float fSampleRate;
	double dPower;
	long nSamples;
	float fPeak;
} SplInst;

void *SplCreateInst(void)
{
	return calloc(1, sizeof(SplInst));
}

void SplDestroyInst(void *p)
{
	free(p);
}

void SplSetSampleRate(void *p, float fSampleRate)
{
	((SplInst *)p)->fSampleRate = fSampleRate;
}

void SplResetPeak(void *p)
{
	((SplInst *)p)->fPeak = 0;
}

void SplReset(void *p)
{
	SplInst *s = p;
	s->dPower = 0;
	s->nSamples = 0;
	SplResetPeak(p);
}

void SplUpdate(void *p, float *faSigBuf, int nSamples, float fGain)
{
	SplInst *s = p;
	for (int i = 0; i < nSamples; i++) {
		float v = faSigBuf[i] * fGain;
		s->dPower += (double)v * v;
		if (fabsf(v) > s->fPeak)
			s->fPeak = fabsf(v);
	}
	s->nSamples += nSamples;
}
