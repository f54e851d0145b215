/*
 * Singleton factory for activity vertices. Lettered vertices carry an upper-case flag taken from
 * their ID ('A' gives true). Hallway vertices get ID 'h' and are numbered from a shared counter,
 * and can be wired between two nodes through a direction.
 */
using UnityEngine;

public class ActivityFactory : IActivityFactory {
	private static ActivityFactory af;
	private static int numberOfEmpty = 0;

	private ActivityFactory() {
	}

	public IActivityVertex createActivityVertex(char ID, int digit, int transformationNumber) {
		return new ActivityVertex(ID, char.IsUpper(ID), digit, transformationNumber);
	}

	public IActivityVertex createEmptyHallway(IDirectionGB direction, IActivityVertex node1, IActivityVertex node2) {
		// numberOfEmpty is static and post-incremented, so both overloads share one sequence 0, 1,
		// 2… for the life of the program.
		IActivityVertex result = new ActivityVertex('h', false, 0, numberOfEmpty++);
		direction.setNodeHallways(result, node1, node2);
		return result;
	}

	public IActivityVertex createEmptyHallway() {
		return new ActivityVertex('h', false, 0, numberOfEmpty++);
	}

	public static IActivityFactory getInstance() {
		if (af == null) {
			af = new ActivityFactory();
		}
		return af;
	}
}
