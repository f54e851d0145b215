/*
 * Wraps a seeded System.Random, so a given seed reproduces the same level values.
 */
using System;

public class LevelPRNG : ILevelPRNG {
	
	private System.Random rnd;
	
	public LevelPRNG(int seed) {
		rnd = new System.Random(seed);
	}
	
	public float getRandom(float max) {
		return (float)rnd.NextDouble()*max;
	}
	
	public float getRandom(float min, float max) {
		return (float) (min + rnd.NextDouble()*(max-min));
	}
	public int getRandomInt(int max) {
		// Inclusive bound: getRandomInt(3) returns 0 to 3.
		return rnd.Next(max+1);
	}
	
	public int getRandomInt(int min, int max) {
		// getRandomInt(2, 5) is Next(4) + 2, so it returns 2 to 5 inclusive.
		return rnd.Next((max-min)+1)+min;
	}
}
