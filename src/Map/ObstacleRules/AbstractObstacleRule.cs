/*
 * Base for obstacle rules: each holds the tower and its own random generator, and implements
 * executeRule from a base row.
 */
using System;

namespace Rapunzel_Demo.Map.ObstacleRules {
    abstract internal class AbstractObstacleRule {
        protected Tower tower;
        protected Random rand;

        protected AbstractObstacleRule(Tower t) {
            tower = t;
            rand = new Random();
        }

        abstract public int executeRule(int baseRow);
    }
}
