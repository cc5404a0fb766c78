package org.dalvarix.application.enosarintro;

/**
 * Checks the rule modelled as an activity: the add-in puts the code generated from the activity
 * at the marker in check().
 */
public class RuleChecker {

    public static void main(String[] args) {
        new RuleChecker().check();
    }

    public void check() {
        // #### AUTO-GENERATED-CODE ####
    }

    private void log(String message) {
        System.out.println(message);
    }
}
