package org.dalvarix.application.enosarintro;

import java.util.HashSet;
import java.util.Set;

/**
 * The guards of a button decision: whether the named button was pressed; consume takes the press.
 */
public class ButtonDecision {

    private static final Set<String> PRESSED = new HashSet<>();

    public static synchronized void press(String name) {
        PRESSED.add(name);
    }

    public static synchronized boolean pressed(String name, boolean consume) {
        return consume ? PRESSED.remove(name) : PRESSED.contains(name);
    }

    public static boolean notPressed(String name, boolean consume) {
        return !pressed(name, consume);
    }
}
