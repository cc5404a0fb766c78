package org.dalvarix.application.enosarintro;

import java.time.LocalTime;
import java.time.format.DateTimeFormatter;

/**
 * The guards of a time decision: whether the clock is before or after a time of day (H:MM).
 */
public class TimeDecision {

    private static final DateTimeFormatter FORMAT = DateTimeFormatter.ofPattern("H:mm");

    public static boolean before(String time) {
        return LocalTime.now().isBefore(LocalTime.parse(time, FORMAT));
    }

    public static boolean after(String time) {
        return !before(time);
    }
}
