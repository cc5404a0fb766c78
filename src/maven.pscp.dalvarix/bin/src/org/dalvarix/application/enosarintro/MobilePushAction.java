package org.dalvarix.application.enosarintro;

/**
 * Sends a push notification with a title, a body and a type to the mobile devices.
 */
public class MobilePushAction {

    public static void push(String title, String body, int type) {
        System.out.println("PUSH [" + type + "] " + title + ": " + body);
    }
}
