/*
 * Draws random integers from 1 to 999 until one passes a trial-division primality test.
 */
using UnityEngine;

public static class MathsHelper {

	public static int GeneratePrimeNumber(){

		int primeNumber = UnityEngine.Random.Range(1,1000);

		while(!IsPrime(primeNumber)){
			primeNumber = UnityEngine.Random.Range(1,1000);
		}

		return primeNumber;
	}


	public static bool IsPrime (int number)
	{
		if (number < 2) {
			return false;
		}

		if (((number & 1) == 0)) {
			return number == 2;
		}
		
		// Tests only odd divisors up to √n: for 91, max is 9 and 7 divides it.
		for (int i = 3, max = (int)Mathf.Sqrt (number); i <= max; i += 2) {
			if (number % i == 0) {
				return false;
			}
		}
		
		return true;
	}

}
