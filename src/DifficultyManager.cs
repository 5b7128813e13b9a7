/*
 * Picks how many rows the next colour chunk lasts and eases tile speed toward a target tied to the
 * current band. DecideWhichChunckToGenerate stops any running ease and chooses a helper by
 * ScoreManager.highScore. The helper then uses how many rows GenerateRow has counted to pick a
 * tier. There it starts a new SpeedVariation and draws the length from a weighted table over
 * Random.Range(0,100). ColorManager calls GenerateRow and GetBonusOrLife once per row it builds.
 * Stop halts easing and zeroes the speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DifficultyManager : MonoBehaviour {
	public static DifficultyManager Instance;
	int rowGenerated;
	float speedDifference;
	/// <summary>
	/// Compared with rowGenerated, not a score, so bonus tiles can appear only once ten rows have
	/// been counted.
	/// </summary>
	int minBonusScore = 10;
	int minLifeScore = 20;
	/// <summary>
	/// A percent chance per row: GetBonusOrLife draws 0 to 99 and accepts values below 10.
	/// </summary>
	int bonusProbability = 10;
	int lifeProbability = 5;
	/// <summary>
	/// Seeded from TilesManager.speed when the field initialiser runs. SpeedVariation lerps from it
	/// and writes it back, so it carries the last eased speed from one ease to the next.
	/// </summary>
	Vector3 initVector = new Vector3(TilesManager.speed,0,0);
	Vector3 targetVector = new Vector3(0,0,0);
	void Awake()
	{
		if(Instance==null)
		{
			Instance = this;
		}
		rowGenerated = 0;
	}
	void Start()
	{
		InitSpeed();
		// The returned length is discarded; the call only starts the first speed ease for the
		// current band.
		DecideWhichChunckToGenerate();
	}
	public void UpgradeSpeed()
	{
		
	}
	void InitSpeed()
	{
		TilesManager.speed = 0;
	}
	public void GenerateRow()
	{
		rowGenerated++;
	}

	public int  GetBonusOrLife()
	{
	
        // Example: p = 7 with 12 rows counted returns the bonus identifier, while p = 7 with 9
        // rows, or p = 10 at any count, returns -1.
        int p = UnityEngine.Random.Range(0, 100);
		if(p<bonusProbability && rowGenerated>= minBonusScore)
        {
            return TilesManager.bonusTilesIdentifier;
        }
		return -1;
		
	}
	public int DecideWhichChunckToGenerate()

	{
		// Each helper starts a fresh SpeedVariation, so stopping every coroutine first leaves only
		// one ease writing TilesManager.speed.
		StopAllCoroutines();
		int score = ScoreManager.highScore;
		int chunkIdentifier=10;
		// Bands go by ScoreManager.highScore, while the tiers inside each helper go by
		// rowGenerated.
		if(score<=50)//50
		{
			chunkIdentifier = BelowFifty(score);
		}
		else if(score>50 && score<=100)//50-100
		{
			chunkIdentifier = BetweenFiftyOneAndOneHundred(score);
		}
		else if(score>100 && score<=200) //100-200
		{
			chunkIdentifier = BetweenOneHundredOneAndTwoHundred(score);
		}
		else if(score>200 && score<=400) //200-400
		{
			chunkIdentifier = BetweenTwoHundredOneAndFourHundred(score);
		}
		else if(score>400 && score<=600) //400-600
		{
			chunkIdentifier = BetweenFourHundredOneAndSixHundred(score);
		}
		else if(score>600 && score<=900) //600-900
		{
			chunkIdentifier = BetweenSixHundredOneAndNineHundred(score);
		}
		else
		{
			chunkIdentifier = AboveNineHundred(score);
		}
		// In the tutorial, one of the first four tutorialChunk entries replaces the band's choice,
		// but the helper has already started its speed ease.
		if(Tutorial.isInTutorial)
		{
			return Tutorial.Instance.tutorialChunk[UnityEngine.Random.Range(0,4)];
		}
		return chunkIdentifier;
		
	}
	/// <summary>
	/// Has no row tiers and always eases toward 1100/140, about 7.86. Weights: 10, 9 and 8 at 5%
	/// each, 7 at 10%, 6 at 15%, 5 at 30%, 4 at 10% and 1 at 20%.
	/// </summary>
	int AboveNineHundred(int score)
	{
		StartCoroutine(SpeedVariation(1100));
		int chunkIdentifier=5;
		int rand = UnityEngine.Random.Range(0,100);
		if(rand<5)
		{
			chunkIdentifier = 10;
		}
		else if(rand>=5 && rand<10)
		{
			chunkIdentifier = 9;
		}
		else if(rand>=10 && rand<15)
		{
			chunkIdentifier = 8;
		}
		else if(rand>=15 && rand<25)
		{
			chunkIdentifier = 7;
		}
		else if(rand>=25 && rand<40)
		{
			chunkIdentifier = 6;
		}
		else if(rand>=40 && rand<70)
		{
			chunkIdentifier = 5;
		}
		else if(rand>=70 && rand<80)
		{
			chunkIdentifier = 4;
		}
		else if(rand>=80)
		{
			chunkIdentifier = 1;
		}
		return chunkIdentifier;
	}
	/// <summary>
	/// Tiers end at 20, 35 and 50 rows, with targets 650, 700 and 750, and the weight moves toward
	/// smaller chunk lengths. Past 50 rows no tier matches, so 5 is returned and no ease restarts.
	/// Speed stays wherever the ease stopped in DecideWhichChunckToGenerate left it.
	/// </summary>
	int BelowFifty(int score)
	{
		int chunkIdentifier=5;
		if(rowGenerated<=20)
		{
			StartCoroutine(SpeedVariation(650));
			int rand = UnityEngine.Random.Range(0,100);
			// Example in the first tier: rand 45 gives 9 and rand 85 gives 6.
			if(rand<40)
			{
				chunkIdentifier = 10;
			}
			else if(rand>=40 && rand<60)
			{
				chunkIdentifier= 9;
			}
			else if(rand>=60 && rand<80)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=80)
			{
				chunkIdentifier = 6;
			}
		}
		else if(rowGenerated>20 && rowGenerated<=35)
		{
			StartCoroutine(SpeedVariation(700));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<10)
			{
				chunkIdentifier = 10;
			}
			else if(rand>=10 && rand<40)
			{
				chunkIdentifier= 9;
			}
			else if(rand>=40 && rand<70)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=70)
			{
				chunkIdentifier = 5;
			}
		}
		else if(rowGenerated>35 && rowGenerated<=50)
		{
			StartCoroutine(SpeedVariation(750));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 8;
			}
			else if(rand>=20 && rand<50)
			{
				chunkIdentifier= 6;
			}
			else if(rand>=50 && rand<80)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=80 && rand<90)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=90)
			{
				chunkIdentifier = 2;
			}
		}
		return chunkIdentifier;
	}
	/// <summary>
	/// These branches are separate ifs, not else-ifs; past 100 rows none matches, and 5 is returned
	/// with no new ease.
	/// </summary>
	int BetweenFiftyOneAndOneHundred(int score)
	{
		int chunkIdentifier=5;
		if(rowGenerated<=30)
		{
			StartCoroutine(SpeedVariation(760));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand <20)
			{
				chunkIdentifier = 9;
			}
			else if(rand>=20 && rand<65)
			{
				chunkIdentifier= 8;
			}
			else if(rand>=65 && rand<80)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=80)
			{
				chunkIdentifier = 6;
			}
		}
		if(rowGenerated>30 && rowGenerated<=50)
		{
			StartCoroutine(SpeedVariation(790));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=20 && rand<30)
			{
				chunkIdentifier= 6;
			}
			else if(rand>=30 && rand<50)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=50 && rand<70)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=70)
			{
				chunkIdentifier = 1;
			}
		}
		// The target drops back to 760 from the previous tier's 790, so speed eases down at row
		// 51.
		if(rowGenerated>50 && rowGenerated<=70)
		{
			StartCoroutine(SpeedVariation(760));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<40)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=40 && rand<80)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=80 && rand<90)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=90)
			{
				chunkIdentifier = 4;
			}
		}
		if(rowGenerated>70 && rowGenerated<=100)
		{
			StartCoroutine(SpeedVariation(800));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<30)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=30 && rand<60)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=60 && rand<80)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=80)
			{
				chunkIdentifier = 4;
			}
		}
		return chunkIdentifier;
	}
	/// <summary>
	/// Seven row tiers up to 200 rows; beyond 200 the default 5 is returned with no new ease.
	/// </summary>
	int BetweenOneHundredOneAndTwoHundred(int score)
	{
		int chunkIdentifier = 5;
		if(rowGenerated<=20)
		{
			StartCoroutine(SpeedVariation(770));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=20 && rand<60)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=60 && rand<90)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=90 && rand<95)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=95 && rand<100)
			{
				chunkIdentifier = 3;
			}
			
		}
		else if(rowGenerated>20 && rowGenerated<=40)
		{
			StartCoroutine(SpeedVariation(780));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<15)
			{
				chunkIdentifier = 8;
			}
			else if(rand>=15 && rand<35)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=35 && rand<75)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=75 && rand<85)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=85 && rand<100)
			{
				chunkIdentifier = 3;
			}
		}
		else if(rowGenerated>40 && rowGenerated<=70)
		{
			StartCoroutine(SpeedVariation(800));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=20 && rand<60)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=60 && rand<85)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=85 && rand<90)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=90)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>70 && rowGenerated<=90)
		{
			StartCoroutine(SpeedVariation(850));
			int rand = UnityEngine.Random.Range(0,100);
			// An even split between the two smallest lengths, 2 and 1, at an 850 target.
			if(rand<50)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=50)
			{
				chunkIdentifier = 1;
			}

			
		}
		else if(rowGenerated>90 && rowGenerated<=150)
		{ 
			StartCoroutine(SpeedVariation(830));
			int rand = UnityEngine.Random.Range(0,100);
			// Draws from 20 to 39 match no branch and keep the default, so the mix is 6 at 20%, 5
			// at 40% and 3 at 40%.
			if(rand<20)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=40 && rand <60)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=60)
			{
				chunkIdentifier = 3;
			}
		}
		else if(rowGenerated>150 && rowGenerated<=171)
		{
			StartCoroutine(SpeedVariation(850));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<70)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=70)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>171 && rowGenerated<=200)
		{
			StartCoroutine(SpeedVariation(830));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=20 && rand <50)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=50 && rand<80)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=80)
			{
				chunkIdentifier = 3;
			}
		}
		
		return chunkIdentifier;
	}
	/// <summary>
	/// Six tiers up to 400 rows with targets rising from 800 to 970; past 400 the default 5 is
	/// returned and no ease starts.
	/// </summary>
	int BetweenTwoHundredOneAndFourHundred(int score)
	{
		int chunkIdentifier=5;
		if(rowGenerated<=50)
		{
			StartCoroutine(SpeedVariation(800));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<10)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=10 && rand<55)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=55 && rand<75)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=75 && rand<90)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=90)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>50 && rowGenerated<=100)
		{
			StartCoroutine(SpeedVariation(850));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=20 && rand<50)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=50 && rand<70)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=70)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>100 && rowGenerated<=180)
		{
			StartCoroutine(SpeedVariation(900));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=20 && rand<70)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=70)
			{
				chunkIdentifier = 2;
			}
		}
		else if(rowGenerated>180 && rowGenerated<=220)
		{ 
			// The highest target in this band, 970/140, about 6.93, paired with mostly length 1.
			StartCoroutine(SpeedVariation(970));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<25)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=25)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>220 && rowGenerated<=350)
		{
			StartCoroutine(SpeedVariation(930));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=20 && rand <70)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=70)
			{
				chunkIdentifier = 3;
			}
		}
		else if(rowGenerated>350 && rowGenerated<=400)
		{
			StartCoroutine(SpeedVariation(970));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<10)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=10 && rand <60)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=60)
			{
				chunkIdentifier = 1;
			}
		}
		return chunkIdentifier;
	}
	/// <summary>
	/// Tier edges fall at 101, 200, 350, 400 and 600 rows; past 600 the default 5 is returned with
	/// no ease.
	/// </summary>
	int BetweenFourHundredOneAndSixHundred(int score)
	{
		int chunkIdentifier=5;
		if(rowGenerated<=101)
		{
			StartCoroutine(SpeedVariation(950));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<25)
			{
				chunkIdentifier = 6;
			}
			else if(rand>=25 && rand<70)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=70 && rand<80)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=80)
			{
				chunkIdentifier = 2;
			}
		}
		else if(rowGenerated>101 && rowGenerated<=200)
		{
			StartCoroutine(SpeedVariation(980));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<30)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=30 && rand<60)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=60 && rand<80)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=80)
			{
				chunkIdentifier = 2;
			}
		}
		else if(rowGenerated>200 && rowGenerated<=350)
		{
			StartCoroutine(SpeedVariation(950));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<20)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=20 && rand<40)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=40)
			{
				chunkIdentifier = 2;
			}
		}
		else if(rowGenerated>350 && rowGenerated<=400)
		{
			StartCoroutine(SpeedVariation(1020));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<30)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=30)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>400 && rowGenerated<=600)
		{
			StartCoroutine(SpeedVariation(1000));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<30)
			{
				chunkIdentifier = 7;
			}
			else if(rand >= 30 && rand<40)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=40 && rand<70)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=70)
			{
				chunkIdentifier = 2;
			}
		}
		return chunkIdentifier;
	}
	/// <summary>
	/// Tiers run up to 900 rows with targets between 950 and 1080; past 900 the default 5 is
	/// returned with no ease.
	/// </summary>
	int BetweenSixHundredOneAndNineHundred(int score)
	{
		int chunkIdentifier=5;
		if(rowGenerated<=101)
		{
			StartCoroutine(SpeedVariation(950));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<5)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=5 && rand<60)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=60 && rand<85)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=85)
			{
				chunkIdentifier = 2;
			}
		}
		else if(rowGenerated>101 && rowGenerated<=200)
		{
			StartCoroutine(SpeedVariation(1000));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<40)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=40 && rand<70)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=70 && rand<90)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=90)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>200 && rowGenerated<=350)
		{
			StartCoroutine(SpeedVariation(1020));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<10)
			{
				chunkIdentifier = 10;
			}
			else if(rand>=10 && rand<60)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=60 && rand<70)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=70 && rand<80)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=80)
			{
				chunkIdentifier = 2;
			}
		}
		else if(rowGenerated>350 && rowGenerated<=500)
		{
			StartCoroutine(SpeedVariation(1020));
			int rand = UnityEngine.Random.Range(0,100);
			// Draws from 30 to 49 match no branch and keep 5, giving 2 at 30%, 5 at 20% and 1 at
			// 50%.
			if(rand<30)
			{
				chunkIdentifier = 2;
			}
			
			else if(rand>=50)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>500 && rowGenerated<=600)
		{
			StartCoroutine(SpeedVariation(1000));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<10)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=10 && rand<20)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=20 && rand<45)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=45 && rand<70)
			{
				chunkIdentifier = 2;
			}
			else if(rand>=70)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>600 && rowGenerated<=700)
		{
			StartCoroutine(SpeedVariation(1080));
			int rand = UnityEngine.Random.Range(0,100);
			if(rand<5)
			{
				chunkIdentifier = 10;
			}
			else if(rand>=5 && rand<10)
			{
				chunkIdentifier = 7;
			}
			else if(rand>=10 && rand<40)
			{
				chunkIdentifier = 5;
			}
			else if(rand>=40 && rand<70)
			{
				chunkIdentifier = 4;
			}
			else if(rand>=70 && rand<80)
			{
				chunkIdentifier = 3;
			}
			else if(rand>=80)
			{
				chunkIdentifier = 1;
			}
		}
		else if(rowGenerated>700 && rowGenerated<=900)
		{
			StartCoroutine(SpeedVariation(1020));
			int rand = UnityEngine.Random.Range(0,100);
			// Draws from 30 to 54 keep the default 5, giving 2 at 30%, 5 at 25% and 1 at 45%.
			if(rand<30)
			{
				chunkIdentifier = 2;
			}
			else if(rand >= 55)
			{ 
				chunkIdentifier = 1;
			}
		}
		return chunkIdentifier;
	}

	/// <summary>
	/// Scales the target by 1/140, so 800 becomes about 5.71. Each frame it lerps the current
	/// vector toward the target by t/10 and copies x into TilesManager.speed. Because the start
	/// point moves every frame, the gap closes faster than linearly, e.g. at t = 5 half the
	/// remaining gap goes in one frame. After 10 seconds the exact target is set.
	/// </summary>
	IEnumerator SpeedVariation(float targetSpeed)
	{
		targetSpeed = targetSpeed/140;
		targetVector.x = targetSpeed;		
		float time = 10f;
		float t = 0;
		while (t < time)
		{
			float percentage = t / time;
			
			initVector = Vector3.Lerp(initVector,targetVector,percentage);
			TilesManager.speed = initVector.x;
			// Yielding before adding deltaTime means the first frame uses t = 0 and leaves the
			// speed unchanged.
			yield return null;
			t += Time.deltaTime;
		}
		TilesManager.speed = targetVector.x;
		yield return null;
	}
	public void Stop()
	{
		StopCoroutine("SpeedVariation");
		// This ends every ease on this component. Speed is zeroed afterwards, so no running ease
		// can write over the zero.
		StopAllCoroutines();
		TilesManager.speed = 0;
	}
	
}
